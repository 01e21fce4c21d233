/*
 * Floats a skill-name label toward its parent's center. On arrival it passes its 战斗力 as damage to
 * the unit shown there and then destroys itself. 更新属性 must be called to set the data and start the
 * motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class 攻击文字 : MonoBehaviour
{
    public int 类型;
    public string 名称;
    public int 战斗力;
    public 技能 技能;
    public bool 移动;
    /// <summary>
    /// Indexed by 技能.魔法属性, so that value must be -1, which gives white, or 0 to 6.
    /// </summary>
    private string[] 颜色数组 = {"#00f6ff","#ff0000","#54ff00","#880bd8","#ca7200","#10eec2","#03d3ff"};
    public void 更新属性(int 类型,string 名称,int 战斗力,技能 技能)
    {
        this.类型 = 类型;
        this.技能 = 技能;
        this.战斗力 = 战斗力;
        this.名称 = 名称;
        string 颜色;
        if(技能.魔法属性 != -1)
        {
            颜色 = 颜色数组[技能.魔法属性];
        }
        else
        {
            颜色 = "#ffffff";
        }
        transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>",颜色,技能.名称); 
        移动 = true;
    }

    public void Update()
    {
        if(移动)
        {
            if(transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                // Moves 300 units per second toward the anchor, so a label 150 units away arrives
                // in half a second.
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300 * Time.deltaTime);
            }
            else
            {
                // Unity names instantiated copies with a (Clone) suffix, so this finds the target
                // unit spawned under the same parent. If none is there, no damage is dealt, but
                // the label is still destroyed.
                if (transform.parent.Find("队伍兵种(Clone)") != null) 
                {
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().计算是否受伤(战斗力, false);
                }
                Destroy(gameObject);
            }
        }
    }
}
