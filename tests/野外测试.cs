/*
 * Tests the field map that 出征 opens: its team buttons and fights, the village, climbing the demon
 * castle, the demon lair ending, returning to the city and the field ads. 出发 starts a new game
 * with a team strong enough to win, and the helpers map a 地图队伍 to its button and win its fight.
 * 当前地图 reads the demon castle array while 所在地图 is 2 and the field array otherwise. Tests set 外出天数
 * directly and call 刷新场景 to bring later map content into play.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 野外测试 : 游戏测试
{
    private static 出征脚本 出征 { get { return 找<出征脚本>(); } }

    private static 提示弹框 提示框 { get { return 找<提示弹框>(); } }

    private static 地图队伍[] 当前地图 { get { return wj.所在地图 == 2 ? wj.恶魔城队伍 : wj.野外地图队伍; } }

    // Clicks the team's button on the map: one button for each team left, in the map's order.
    private static void 点击队伍(地图队伍 dd)
    {
        // A defeated team is null and has no button, so the index is the count of non-null teams
        // before dd; for [a, null, b], b maps to button 1.
        int 按钮 = Array.FindAll(当前地图[..Array.IndexOf(当前地图, dd)], d => d != null).Length;
        点击(出征.队伍按钮容器.GetChild(按钮).gameObject);
    }

    private static void 打败(地图队伍 dd)
    {
        点击队伍(dd);
        点击(提示框.确定按钮.gameObject);
        打到结束();
    }

    private static void 出发()
    {
        新游戏();
        强化队伍();
        找<游戏场景>().出征();
        EngineLoop.RunFrame();
    }

    [Fact]
    public void 出征打开野外地图跳关二十天后有恶魔城()
    {
        出发();
        Assert.True(出征.gameObject.activeSelf);
        Assert.Equal(1, wj.所在地图);
        // A fresh map has 2 to 4 teams, none with 势力 8 or more; after a 20-day skip a 势力 10 team
        // appears.
        Assert.InRange(出征.队伍按钮容器.childCount, 2, 4);
        Assert.Equal(出征.队伍按钮容器.childCount, Array.FindAll(wj.野外地图队伍, d => d != null).Length);
        Assert.True(出征.村庄按钮.activeSelf && 出征.回城按钮.activeSelf);
        Assert.DoesNotContain(wj.野外地图队伍, d => d != null && d.势力 >= 8);
        提示框.跳关();
        Assert.Equal(20, wj.外出天数);
        出征.刷新场景();
        Assert.Contains(wj.野外地图队伍, d => d != null && d.势力 == 10);
    }

    [Fact]
    public void 打赢野外队伍它从地图上消失没有兽群了可以进军()
    {
        出发();
        long 收获 = wj.食物 + wj.恶魔之心;
        while (Array.Exists(wj.野外地图队伍, d => d != null))
        {
            // The march button is hidden exactly while some 势力 2 team remains on the map.
            Assert.Equal(Array.Exists(wj.野外地图队伍, d => d != null && d.势力 == 2), !出征.进军按钮.activeSelf);
            地图队伍 dd = Array.Find(wj.野外地图队伍, d => d != null);
            点击队伍(dd);
            Assert.Contains(dd.队伍[0].名称, 提示框.内容文本.text);
            点击(提示框.确定按钮.gameObject);
            打到结束();
            Assert.DoesNotContain(dd, wj.野外地图队伍);
            Assert.Equal(Array.FindAll(wj.野外地图队伍, d => d != null).Length, 出征.队伍按钮容器.childCount);
        }
        // Winning fights must raise the combined total of food and demon hearts.
        Assert.True(wj.食物 + wj.恶魔之心 > 收获);
        Assert.True(有存档);
        地图队伍[] 旧地图 = wj.野外地图队伍;
        点击(出征.进军按钮);
        // Marching sets 外出天数 to 1 and replaces the map array with a new one.
        Assert.Equal(1, wj.外出天数);
        Assert.NotSame(旧地图, wj.野外地图队伍);
    }

    [Fact]
    public void 村庄确定后打开村庄市场()
    {
        出发();
        点击(出征.村庄按钮);
        Assert.Equal("交易", 提示框.确定按钮文本.text);
        点击(提示框.确定按钮.gameObject);
        Assert.True(找<市场交易>().gameObject.activeSelf);
        Assert.Equal("村庄", 找<市场交易>().市场名称.text);
    }

    [Fact]
    public void 攻下恶魔城一层层往上打赢领主回到野外()
    {
        出发();
        // At 30 days out, a 势力 30 demon castle is on the map; clicking it reports three floors.
        wj.外出天数 = 30;
        出征.刷新场景();
        EngineLoop.RunFrame();
        地图队伍 恶魔城 = Array.Find(wj.野外地图队伍, d => d != null && d.势力 == 30);
        点击队伍(恶魔城);
        Assert.Same(恶魔城, wj.玩家点击野外恶魔城);
        Assert.Equal(3, wj.恶魔城层数);
        点击(提示框.确定按钮.gameObject);
        Assert.Equal(2, wj.所在地图);
        // Floors 1 and 2 hold only 势力 2 teams; clearing each one and marching leads up a floor.
        for (int 层 = 1; 层 < 3; 层++)
        {
            Assert.Equal("恶魔城第" + 层 + "层", 出征.地图名称.text);
            Assert.All(wj.恶魔城队伍, d => Assert.True(d == null || d.势力 == 2));
            while (Array.Exists(wj.恶魔城队伍, d => d != null))
                打败(Array.Find(wj.恶魔城队伍, d => d != null));
            点击(出征.进军按钮);
        }
        // On the top floor the castle itself sits alone at index 0 and there is no march button;
        // beating it returns to map 1.
        Assert.Same(恶魔城, wj.恶魔城队伍[0]);
        Assert.False(出征.进军按钮.activeSelf);
        打败(恶魔城);
        Assert.Equal(1, wj.所在地图);
        Assert.DoesNotContain(恶魔城, wj.野外地图队伍);
        Assert.True(出征.gameObject.activeSelf);
    }

    [Fact]
    public void 恶魔巢穴打两次咩咩迎来大结局()
    {
        出发();
        // At 100 days out, a 势力 8 lair appears, led by 咩咩.
        wj.外出天数 = 100;
        出征.刷新场景();
        EngineLoop.RunFrame();
        地图队伍 巢穴 = Array.Find(wj.野外地图队伍, d => d != null && d.势力 == 8);
        点击队伍(巢穴);
        点击(提示框.确定按钮.gameObject);
        Assert.Same(巢穴, wj.恶魔城队伍[0]);
        Assert.Equal("咩咩", 巢穴.队伍[0].名称);
        打败(巢穴);
        // The first win counts once and replaces the lair's leader with the second phase; beating
        // that phase opens the ending page, and its button deletes the save.
        Assert.Equal(1, wj.打败咩咩次数);
        Assert.Equal("咩咩第二阶段", wj.恶魔城队伍[0].队伍[0].名称);
        打败(wj.恶魔城队伍[0]);
        Assert.True(提示框.大结局页面.activeSelf);
        Assert.False(出征.gameObject.activeSelf);
        提示框.大结局按钮();
        Assert.False(有存档);
    }

    [Fact]
    public void 回城走过外出天数恶魔之心换金币带回巨龙传送不过天()
    {
        出发();
        wj.外出天数 = 3;
        wj.恶魔之心 = 10;
        点击(出征.回城按钮);
        Assert.Contains("90", 提示框.内容文本.text);
        点击(提示框.确定按钮.gameObject);
        Assert.Equal(3, wj.日期);
        // Three days out with ten members eating 2 each per day: 100 − 3·10·2 = 40 food.
        Assert.Equal(100 - 3 * 10 * 2, wj.食物);
        // Ten hearts give a 20 gold reward: 700 becomes 720.
        Assert.Equal(720, wj.金币);
        Assert.Equal("上交恶魔之心：10\n奖励金币：20", 提示框.内容.text);
        Assert.True(提示框.国王奖赏面板.activeSelf);
        Assert.Equal(0, wj.所在地图);
        Assert.False(出征.gameObject.activeSelf);
        Assert.True(提示框.首页巨龙按钮.activeSelf);
        找<游戏场景>().出征();
        wj.外出天数 = 10;
        点击(出征.回城按钮);
        // At 10 days out, confirming is disabled; cancelling leaves 所在地图 at 0 and the date at 3.
        Assert.False(提示框.确定按钮.interactable);
        点击(提示框.取消按钮.gameObject);
        Assert.Equal(0, wj.所在地图);
        Assert.Equal(3, wj.日期);
        Assert.False(出征.gameObject.activeSelf);
    }

    [Fact]
    public void 野外看广告旅行商人蛋糕招募和跳关()
    {
        出发();
        找<广告>().点击野外点开商店();
        市场交易 市场 = 找<市场交易>();
        Assert.Equal("旅行商人", 市场.市场名称.text);
        点击(市场.卖粮食按钮.gameObject);
        市场.滑动条.value = 10;
        // The traveling merchant pays 2 gold per food, so 10 food sell for 20.
        Assert.Equal("20", 市场.当前消耗金币文本.text);
        点击(出征.蛋糕按钮);
        招募兵种 招募 = 找<招募兵种>();
        Assert.True(招募.gameObject.activeSelf);
        Assert.False(招募.按钮1.interactable);
        // The expected price is the floored price times 蛋糕卖兵倍数, integer-divided by 10, read from
        // the fifth row from the end.
        int 价格 = Mathf.FloorToInt(wj.待招募队伍[0].价格 * wj.蛋糕卖兵倍数) / 10;
        Assert.Equal(价格.ToString(), 文字(招募.招募队伍容器.GetChild(招募.招募队伍容器.childCount - 5).Find("兵种价格")));
        招募.回首都页面();
        Assert.False(出征.蛋糕按钮.activeSelf);
        // 跳关 adds 20 days but stops at 100, so from 80 both skips end at 100.
        wj.外出天数 = 80;
        提示框.跳关();
        Assert.Equal(100, wj.外出天数);
        提示框.跳关();
        Assert.Equal(100, wj.外出天数);
    }

    [Fact]
    public void 敌人队伍随外出天数和恶魔城层数变大恶魔城是势力的一半()
    {
        新游戏();
        wj.所在地图 = 1;
        wj.外出天数 = 25;
        // At 25 days on map 1, a team has 3 to 7 members.
        Assert.InRange(new 地图队伍(1).队伍.Length, 3, 7);
        wj.所在地图 = 2;
        wj.行军层数 = 4;
        地图队伍 兽群 = new 地图队伍(2);
        Assert.InRange(兽群.队伍.Length, 5, 9);
        // On castle floor 4, teams have 5 to 9 members, all of them demon units, but none is the
        // database entry itself.
        Assert.All(兽群.队伍, xb => Assert.Contains(数据.单例.恶魔单位, d => d.名称 == xb.名称 && d != xb));
        // 势力 100 gives a team of 50.
        Assert.Equal(50, new 地图队伍(100).队伍.Length);
    }
}
