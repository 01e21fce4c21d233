/*
 * Runs a paid draw of 10000 gold for a 小兵 of tier 0 to 3, then lets the player draw again or buy
 * it into a free team slot. Each charge changes the shared 玩家.单例 and refreshes the scene's wealth
 * display through 更新玩家财产.
 */
using UnityEngine;
using UnityEngine.UI;

public class 英雄 : MonoBehaviour
{
    public Text 标题;
    public Text 内容;
    public 小兵 xb;
    public 提示弹框 提示脚本;
    public 游戏场景 游戏场景脚本;
    public void 打开面板()
    {
        初始化内容();
    }
    private void 初始化内容()
    {
        if (玩家.单例.金币 >= 10000)
        {
            玩家.单例.抽取英雄次数++;
            玩家.单例.金币 -= 10000;
            提示脚本.提示(string.Format("金币-{0}", 10000));
            游戏场景脚本.更新玩家财产(玩家.单例);

            // Draw-count milestones override chance: the 20th and 40th draws give tier 3, the 10th
            // and 30th tier 2, and the 5th and 15th tier 1. Other draws start at tier 0 and
            // upgrade through chained 20%, 10% and 5% rolls, so they reach tier 3 with 0.1%
            // chance.
            if (玩家.单例.抽取英雄次数 % 20 == 0)
                xb = new 小兵(3);
            else if (玩家.单例.抽取英雄次数 % 10 == 0)
                xb = new 小兵(2);
            else if (玩家.单例.抽取英雄次数 % 5 == 0)
                xb = new 小兵(1);
            else if (Random.Range(0, 100) < 100)
            {
                xb = new 小兵(0);
                if (Random.Range(0, 100) < 20)
                {
                    xb = new 小兵(1);
                    if (Random.Range(0, 100) < 10)
                    {
                        xb = new 小兵(2);
                        if (Random.Range(0, 100) < 5)
                            xb = new 小兵(3);
                    }
                }
            }
            内容.text = string.Format("{0}\n血量：{1}\n战斗力：{2}\n蓝量：{3}\n负重：{4}\n价格：{5}", xb.名称, xb.血量, xb.战斗力, xb.蓝量, xb.负重, xb.价格);
            this.gameObject.SetActive(true);
        }
        else
            提示脚本.提示("您的余额不足1万!");
    }
    public void 选择按钮(int i)
    {
        // Choosing 0 draws again, which charges another 10000 gold and replaces xb.
        if (i == 0)
            初始化内容();
        else
        {
            if (玩家.单例.金币 >= xb.价格)
            {
                int kw = 玩家.单例.队伍空位;
                // A 队伍空位 of -1 is treated as a full team, so neither gold nor the team changes.
                if (kw != -1)
                {
                    玩家.单例.金币 -= xb.价格;
                    玩家.单例.队伍[kw] = xb;
                    提示脚本.提示(string.Format("金币-{0}", xb.价格));
                    this.gameObject.SetActive(false);
                    游戏场景脚本.更新玩家财产(玩家.单例);
                }
                else
                    提示脚本.提示("您的队伍已满!"); 
            }
            else
                提示脚本.提示("您的余额不足!");
        }
            
    }
}
