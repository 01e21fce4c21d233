/*
 * Slides a cyan skill label to its parent's origin, then applies the skill's 降低战斗力 value to the
 * sibling unit through 获得减战力状态, if that unit is present, and destroys itself either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class 诅咒文字 : MonoBehaviour
{
    public 技能 技能;
    /// <summary>
    /// This stays false until 更新属性 runs, so an uninitialised label stays where it is.
    /// </summary>
    public bool 移动;   
    public void 更新属性(技能 技能)
    {
        this.技能 = 技能;
        移动 = true;
        this.transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", "#00f6ff", 技能.名称);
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
                    this.transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().获得减战力状态(技能.降低战斗力);
                }
                Destroy(this.gameObject);
            }
        }
    }
}
