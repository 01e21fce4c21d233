/*
 * The capital page: it prints 玩家.单例's holdings into one text, sets the page up for a new game or a
 * loaded save, and changes the player's state for a passing day or for setting out, which opens
 * the dialog in mode 4.
 */
using UnityEngine;
using UnityEngine.UI;

//王都页面
public class 游戏场景 : MonoBehaviour
{
    public 出征脚本 出征脚本;
    public 提示弹框 提示框;
    public Text 玩家财产文本;

    public void 更新玩家财产(玩家 wj)
    {
        玩家财产文本.text = string.Format("金币：{0}\n食物：{1}\n箭矢：{2}\n恶魔之心：{3}\n日期：{4}\n负重：{5}/{6}\n队伍人数：{7}\n队伍工资：{8}",
            wj.金币, wj.食物, wj.箭矢, wj.恶魔之心, wj.日期, wj.负重, wj.负重上限, wj.队伍人数, wj.队伍工资);
    }

    public void 首次进入游戏页面()
    {
        更新玩家财产(玩家.单例);
        出征脚本.gameObject.SetActive(false);
        提示框.首页巨龙按钮.SetActive(false);
    }

    public void 读取存档()
    {
        更新玩家财产(玩家.单例);
        if (玩家.单例.所在地图 != 0)
        {
            // A save made outside the capital reopens the field page on that map.
            出征脚本.回到野外();
        }
        提示框.首页巨龙按钮.SetActive(玩家.单例.首页巨龙领主 != null);
    }

    public void 天数加一(int n)
    {
        玩家.单例.日期++;
        // The date moves one day whatever n is, while food drops by members × n: 5 members and n
        // of 3 cost 15.
        玩家.单例.食物 -= 玩家.单例.队伍人数 * n;
    }

    //出征：离开王都去野外
    public void 出征()
    {
        玩家.单例.外出天数 = 0;
        // Clearing the map makes 回到野外 roll a fresh one on the first visit.
        玩家.单例.野外地图队伍 = null;
        提示框.打开弹框(null, 4, "");
    }
}
