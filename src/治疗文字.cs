/*
 * Healing counterpart of the attack label. 更新属性 stores the skill, shows its name in green rich
 * text and starts the motion. Update slides the label to the parent's anchor, then heals the
 * sibling unit by the skill's 回血 and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class 治疗文字 : MonoBehaviour
{
    public 技能 技能;
    public bool 移动;

    public void 更新属性(技能 技能)
    {
        this.技能 = 技能;

        移动 = true;

        transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", "#54ff00", 技能.名称);
    }
    // Update is called once per frame
    void Update()
    {
        if (移动)
        {
            if (transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300f * Time.deltaTime);
            }
            else
            {
                // Only a unit clone is healed; if none sits under the parent, the label is
                // destroyed with no effect.
                if (transform.parent.Find("队伍兵种(Clone)"))
                {
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().血量变化(1, this.技能.回血);
                }

                Destroy(gameObject);
            }

        }

    }
}
