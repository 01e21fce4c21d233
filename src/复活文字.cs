/*
 * A revive label: 更新属性 stores the skill, the unit and the caster's script, refills the unit's
 * health and starts it moving. Each frame it moves toward its parent's centre at 300 units a
 * second; on arrival it spawns the unit again in that parent on the caster's side and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class 复活文字 : MonoBehaviour
{
    public 小兵战斗 脚本;
    public 技能 技能;
    public 小兵 xb;
    public bool 移动;   
    public void 更新属性(技能 技能,小兵 xb,小兵战斗 脚本)
    {
        this.技能 = 技能;
        this.xb = xb;
        this.脚本 = 脚本;
        this.xb.血量 = this.xb.血量上限;
        移动 = true;
        // The label shows the skill name in black rich text.
        this.transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", "#000000", 技能.名称);
    }
    private void Update()
    {
        if (移动)
        {
            if (this.transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                // MoveTowards never overshoots, so the position lands exactly on zero and the else
                // branch is reached.
                this.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(this.transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300 * Time.deltaTime);
            }
            else
            {
                // Side 0 is the player's; the parent's name is parsed as the slot index, so it
                // must be a number.
                if (脚本.属于阵营 == 0)
                {
                    脚本.战场脚本.生成玩家小兵(this.transform.parent, int.Parse(this.transform.parent.name), xb);
                }
                else
                {
                    脚本.战场脚本.生成敌人小兵(xb, this.transform.parent);
                }
                Destroy(this.gameObject);
            }
        }
    }
}
