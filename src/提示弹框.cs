/*
 * Shows the game's modal dialog and short toast messages, and applies the results of fights and of
 * returning to the capital to the shared 玩家.单例 state. 打开弹框 reuses the same two buttons for every
 * mode t, wiring fresh listeners each time. These listeners move play between the market, the
 * battle scene, map 2, the capital and the wild map. 胜利弹框 removes the beaten group from the map
 * arrays according to the enemy type. Winning, the paid rescue and the heart exchange each end by
 * refreshing 游戏场景 and saving through 首页.
 */
using UnityEngine;
using UnityEngine.UI;

public class 提示弹框 : MonoBehaviour
{
    public 游戏场景 游戏场景脚本;
    public 市场交易 市场脚本;
    public 出征脚本 出征脚本;
    public 战场脚本 战场脚本;
    public 广告 广告脚本;
    public 首页 首页脚本;
    public Text 标题文本;
    public Text 内容文本;
    public Text 消耗金币文本;
    public Text 取消按钮文本;
    public Text 确定按钮文本;
    public Button 取消按钮;
    public Button 确定按钮;
    public GameObject 关闭面板按钮;
    public GameObject 失败弹层;
    public GameObject 黑条;
    public Transform 提示条;
    public Button 呼救按钮;
    public GameObject 国王奖赏面板;
    public Text 内容;
    public GameObject 大结局页面;
    public GameObject 首页巨龙按钮;
    /// <summary>
    /// Opens the dialog in mode t: 0 offers the market, 1 starts a battle against dd, 2 moves to
    /// map 2 and 3 returns to the capital. Any other t closes the dialog at once and goes back to
    /// the wild map. dd is used only in mode 1.
    /// </summary>
    public void 打开弹框(地图队伍 dd,int t,string 内容,string 标题 = "")
    {
        gameObject.SetActive(true);
        标题文本.text = 标题;
        内容文本.text = 内容;
        消耗金币文本.text = "";
        关闭面板按钮.SetActive(false);
        取消按钮.gameObject.SetActive(true);
        // The buttons are shared by all modes, so listeners from the previous opening are removed
        // first; otherwise one click would also run the old actions.
        取消按钮.onClick.RemoveAllListeners();
        确定按钮.onClick.RemoveAllListeners();
        // Re-enabled here because mode 3 may have disabled it.
        确定按钮.interactable = true;
        if(t == 0)
        {
            取消按钮文本.text = "离开";
            确定按钮文本.text = "交易";
            取消按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
            });
            确定按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
                市场脚本.点开市场(2);
            });
        }
        else if(t == 1)
        {
            关闭面板按钮.SetActive(true);
            取消按钮文本.text = "取消";
            确定按钮文本.text = "确定";
            取消按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
            });
            确定按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
                战场脚本.进入战场(dd);
            });
        }
        else if(t == 2)
        {
            关闭面板按钮.SetActive(true);
            取消按钮文本.text = "取消";
            确定按钮文本.text = "确定";
            取消按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
            });
            确定按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
                玩家.单例.行军层数 = 1;
                玩家.单例.所在地图 = 2;
                出征脚本.刷新场景();
            });
        }
        else if(t == 3)
        {
            关闭面板按钮.SetActive(true);
            取消按钮文本.text = "传送";
            确定按钮文本.text = "确定";
            消耗金币文本.text = "看广告传送走";
            // Returning costs three food per team member per day away, so 10 members out for 4
            // days need 120 food. With less food, confirm is disabled and only the ad option is
            // left.
            确定按钮.interactable = 玩家.单例.食物 >= 玩家.单例.队伍人数 * 3 * 玩家.单例.外出天数;
            取消按钮.onClick.AddListener(delegate ()
            {
                广告脚本.点击野外回城();
            });
            确定按钮.onClick.AddListener(delegate ()
            {
                gameObject.SetActive(false);
                提示("日期+"+玩家.单例.外出天数);
                // Advances the calendar one step per day spent outside, calling 天数加一 with 2 each
                // time.
                for (int i = 0; i < 玩家.单例.外出天数; i++)
                {
                    游戏场景脚本.天数加一(2);
                }
                出征脚本.gameObject.SetActive(false);
                // Hearts are exchanged before 所在地图 is set to 0, and the exchange itself saves the
                // game.
                if(玩家.单例.恶魔之心 > 0)
                {
                    回王都恶魔之心兑换金币();
                }
                玩家.单例.所在地图 = 0;
                游戏场景脚本.更新玩家财产(玩家.单例);
                生成一条巨龙领主();
            });
        }
        else
        {
            gameObject.SetActive(false);
            玩家.单例.行军层数 = 1;
            玩家.单例.所在地图 = 1;
            出征脚本.回到野外();
            游戏场景脚本.更新玩家财产(玩家.单例);
        }
    }
    public void 生成一条巨龙领主()
    {
        if(玩家.单例.日期 >= 0)
        {
            int 概率 = Random.Range(0,100);
            if(概率 < 100)
            {
                玩家.单例.首页巨龙领主 = new 小兵(数据.单例.精英单位[Random.Range(0, 数据.单例.精英单位.Count)]);
                首页巨龙按钮.SetActive(true);
            }
            else
            {
                玩家.单例.首页巨龙领主 = null;
                首页巨龙按钮.SetActive(false);
            }
        }
    }
    public void 回王都恶魔之心兑换金币()
    {
        国王奖赏面板.SetActive(true);
        // The message is built before the count is reset. Each heart is worth 2 gold, so 7 hearts
        // pay 14.
        内容.text = string.Format("上交恶魔之心：{0}\n奖励金币：{1}",玩家.单例.恶魔之心,玩家.单例.恶魔之心 * 2);
        玩家.单例.金币 += 玩家.单例.恶魔之心 * 2;
        玩家.单例.恶魔之心 = 0;
        游戏场景脚本.更新玩家财产(玩家.单例);
        首页脚本.进行存档();
    }
    /// <summary>
    /// Closes the dialog and the battle, removes the defeated group according to 敌人类型, and returns
    /// to the wild map. Types 10, 30, 50 and 100 are handled the same way: 行军层数 resets to 0, the
    /// map becomes 1, and 玩家点击野外恶魔城 is cleared from the field array. Unknown types change nothing
    /// but are still refreshed and saved.
    /// </summary>
    public void 胜利弹框(int 敌人类型)
    {
        gameObject.SetActive(false);
        战场脚本.gameObject.SetActive(false);
        switch (敌人类型)
        {
            case 1:
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    // Only the slot holding the clicked group is set to null.
                    if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外队伍)
                    {
                        玩家.单例.野外地图队伍[n] = null;
                    }
                }
                出征脚本.回到野外();
                break;
            case 2:
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    // On map 1 the cleared group sits in 野外地图队伍, and elsewhere in 恶魔城队伍. The loop
                    // bound comes from 野外地图队伍.Length, so 恶魔城队伍 must be at least as long.
                    if(玩家.单例.所在地图 == 1)
                    {
                        if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外队伍)
                        {
                            玩家.单例.野外地图队伍[n] = null;
                        }
                    }
                    else
                    {
                        if(玩家.单例.恶魔城队伍[n] != null && 玩家.单例.恶魔城队伍[n] == 玩家.单例.玩家点击野外队伍)
                        {
                            玩家.单例.恶魔城队伍[n] = null;
                        }
                    }
                }
                出征脚本.回到野外();
                出征脚本.判断是否可以进军();
                break;
            case 8:
                // The first win against type 8 refills each occupied castle slot with a new type-8
                // group; the next win ends the game through 大结局了.
                if(玩家.单例.打败咩咩次数 == 0)
                {
                    玩家.单例.打败咩咩次数 = 1;
                    for (int n = 0; n < 玩家.单例.恶魔城队伍.Length; n++)
                    {
                        if(玩家.单例.恶魔城队伍[n] != null)
                        {
                            玩家.单例.恶魔城队伍[n] = new 地图队伍(8);
                        }
                    }
                    出征脚本.回到野外();
                }
                else
                {
                    大结局了();
                }
                break;
            case 10:
                玩家.单例.行军层数 = 0;
                玩家.单例.所在地图 = 1;
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外恶魔城)
                    {
                        玩家.单例.野外地图队伍[n] = null;
                    }
                }
                出征脚本.回到野外();
                break;
                
            case 30:
                玩家.单例.行军层数 = 0;
                玩家.单例.所在地图 = 1;
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外恶魔城)
                    {
                        玩家.单例.野外地图队伍[n] = null;
                    }
                }
                出征脚本.回到野外();
                break;
            case 50:
                玩家.单例.行军层数 = 0;
                玩家.单例.所在地图 = 1;
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外恶魔城)
                    {
                        玩家.单例.野外地图队伍[n] = null;
                    }
                }
                出征脚本.回到野外();
                break;
            case 100:
                玩家.单例.行军层数 = 0;
                玩家.单例.所在地图 = 1;
                for (int n = 0; n < 玩家.单例.野外地图队伍.Length; n++)
                {
                    if(玩家.单例.野外地图队伍[n] != null && 玩家.单例.野外地图队伍[n] == 玩家.单例.玩家点击野外恶魔城)
                    {
                        玩家.单例.野外地图队伍[n] = null;
                    }
                }
                出征脚本.回到野外();
                break;
            default:
                break;
        }
        游戏场景脚本.更新玩家财产(玩家.单例);
        首页脚本.进行存档();
    }
    public void 失败弹框()
    {
        失败弹层.SetActive(true);
        // The rescue costs 10000 gold, so it is offered only when the player has that much.
        呼救按钮.interactable = 玩家.单例.金币 >= 10000;
    }
    public void 删档()
    {
        失败弹层.SetActive(false);
        战场脚本.gameObject.SetActive(false);
        出征脚本.gameObject.SetActive(false);
        // Hides the parent of 游戏场景, taking the whole game scene down before the save is removed.
        游戏场景脚本.transform.parent.gameObject.SetActive(false);
        首页脚本.删除存档();
    }
    public void 花一万救治队员()
    {
        // Removes 70% of the team, rounded down, so 队伍人数 9 gives 6 removals.
        int 减少人数 = Mathf.FloorToInt(玩家.单例.队伍人数 * 0.7f);
        玩家.单例.金币 -= 10000;
        提示("金币-10000!");
        失败弹层.SetActive(false);
        战场脚本.gameObject.SetActive(false);
        for (int n = 0; n < 减少人数; n++)
        {
            // Picks random indices from 0 to 49 until it hits an occupied slot. This needs at
            // least 减少人数 non-null entries in 队伍, which holds when 队伍人数 counts exactly those
            // entries.
            int 死的人位置 = Random.Range(0, 50);
            while (玩家.单例.队伍[死的人位置] == null)
            {
                死的人位置 = Random.Range(0, 50);
            }
            玩家.单例.队伍[死的人位置] = null;
        }
        游戏场景脚本.更新玩家财产(玩家.单例);
        首页脚本.进行存档();
    }
    public void 提示(string 提示文字)
    {
        // Each call adds a new toast under 提示条 instead of reusing one, so several messages can
        // show at once.
        Instantiate(黑条, 提示条).transform.Find("Text").GetComponent<Text>().text = 提示文字;
    }
    public void 大结局了()
    {
        出征脚本.gameObject.SetActive(false);
        游戏场景脚本.gameObject.transform.parent.gameObject.SetActive(false);
        大结局页面.SetActive(true);
    }
    public void 大结局按钮()
    {
        首页脚本.删除存档();
        大结局页面.SetActive(false);
    }
    public void 跳关()
    {
        // Skipping is offered only on map 1 and while 外出天数 is 80 or less.
        if(玩家.单例.所在地图 == 1 && 玩家.单例.外出天数 <= 80)
        {
            广告脚本.过二十天();
        }
    }
}
