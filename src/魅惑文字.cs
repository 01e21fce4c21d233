/*
 * Slides a black skill label to its parent's origin and, on arrival, tries to move the sibling
 * unit to the other side. 更新属性 must first supply the skill, the 小兵战斗 script whose 属于阵营 decides the
 * direction, and the respawn transform tr.
 */
using UnityEngine;
using UnityEngine.UI;

public class 魅惑文字 : MonoBehaviour
{
    public Transform tr;
    public 小兵战斗 脚本;
    public 技能 技能;
    public bool 移动;   
    public void 更新属性(技能 技能,小兵战斗 脚本,Transform tr)
    {
        this.技能 = 技能;
        this.脚本 = 脚本;
        this.tr = tr;
        移动 = true;
        this.transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", "#000000", 技能.名称);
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
                    小兵 xb = this.transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb;
                    // Conversion succeeds only when the unit's 等级 is at most the skill's, so a
                    // level 3 skill takes units of level 1 to 3. A stronger unit is left alone and
                    // only the label is destroyed.
                    if (xb.等级 <= 技能.等级)
                    {
                        Destroy(this.transform.parent.Find("队伍兵种(Clone)").gameObject);
                        // When 属于阵营 is 0, the enemy count drops and the unit respawns for the
                        // player at an index parsed from tr.name, so that name must be an integer
                        // string. Otherwise the unit moves from the player side to the enemy side.
                        if (脚本.属于阵营 == 0)
                        {
                            脚本.战场脚本.敌人小兵数量--;
                            脚本.战场脚本.生成玩家小兵(tr, int.Parse(tr.name), xb);
                        }
                        else
                        {
                            脚本.战场脚本.玩家小兵数量--;
                            脚本.战场脚本.生成敌人小兵(xb, tr);
                        }
                    }
                }
                Destroy(this.gameObject);
            }
        }
    }
}
