/*
 * Slides a spell label, coloured by the skill's 魔法属性, to its parent's origin. It then deals the
 * skill's 战斗力 to the sibling unit through 计算是否受伤 and separately calls 扣血 on a sibling 冰墙, so one
 * label can hit both.
 */
using UnityEngine;
using UnityEngine.UI;

public class 魔法文字 : MonoBehaviour
{
    /// <summary>
    /// 魔法属性 indexes this array directly, so a value outside 0 to 9 makes 更新属性 throw
    /// IndexOutOfRangeException.
    /// </summary>
    private string[] 颜色数组 = { "#00f6ff", "#ff0000", "#54ff00", "#880bd8", "#ca7200", "#10eec2", "#03d3ff", "#000000", "#000000", "#000000" };
    public 技能 技能;
    public bool 移动;   
    public void 更新属性(技能 技能)
    {
        this.技能 = 技能;
        移动 = true;
        this.transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", 颜色数组[技能.魔法属性], 技能.名称);
    }
    private void Update()
    {
        if (移动)
        {
            if (this.transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                this.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(this.transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300 * Time.deltaTime);
            }
            else
            {
                if (this.transform.parent.Find("队伍兵种(Clone)") != null)
                {
                    this.transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().计算是否受伤(技能.战斗力, false);
                }
                if (this.transform.parent.Find("冰墙(Clone)") != null)
                {
                    this.transform.parent.Find("冰墙(Clone)").GetComponent<冰墙>().扣血();
                }
                Destroy(this.gameObject);
            }
        }
    }
}
