/*
 * Plays whole battles through the game's scripts and checks their outcome, advancing time with
 * EngineLoop.RunFrame directly, through 战场上的字 or through the 打到结束 helper. Each test starts with
 * 新游戏. Many then replace wj.队伍 (often with 队伍) or an enemy 地图队伍's units and start the fight with
 * 战场.进入战场. The asserts read wj's fields, 战场's unit counts and switches, and the prompt text. 战场 is
 * looked up with 找 on every access, and a loop bounded in seconds counts scaled game time, not
 * frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 战斗测试 : 游戏测试
{
    private static 战场脚本 战场 { get { return 找<战场脚本>(); } }

    /// <summary>
    /// Only the first 名单.Length of the 50 slots are filled and the rest stay null. Each unit gets
    /// 血量 50 of 血量上限 100, so 队伍("民兵", "民兵") fills slots 0 and 1 with half-health units.
    /// </summary>
    private static 小兵[] 队伍(params string[] 名单)
    {
        小兵[] 队伍 = new 小兵[50];
        for (int i = 0; i < 名单.Length; i++)
        {
            队伍[i] = 单位(名单[i]);
            队伍[i].血量上限 = 100;
            队伍[i].血量 = 50;
        }
        return 队伍;
    }

    // Every text that flies over the battlefield, and every ice wall, until the time is up; 每帧 runs after each frame.
    private static HashSet<string> 战场上的字(float 秒, System.Action 每帧 = null)
    {
        HashSet<string> 字 = new HashSet<string>();
        // t grows by the deltaTime the frame just set, 1/30 s times timeScale, so 10 seconds is
        // 300 frames at timeScale 1 and about 38 at timeScale 8.
        for (float t = 0; t < 秒; t += Time.deltaTime)
        {
            EngineLoop.RunFrame();
            每帧?.Invoke();
            List<Transform> 待找 = new List<Transform> { 战场.战斗队伍容器 };
            // Children are appended to 待找 while it is being scanned and Count is reread, so one
            // pass reaches every level below 战斗队伍容器; the set keeps each distinct text once.
            for (int i = 0; i < 待找.Count; i++)
            {
                if (待找[i].name == "伤害文字(Clone)" || 待找[i].name == "冰墙(Clone)")
                    字.Add(文字(待找[i]));
                for (int j = 0; j < 待找[i].childCount; j++)
                    待找.Add(待找[i].GetChild(j));
            }
        }
        return 字;
    }

    [Fact]
    public void 镜像之战赢了得到金币幸存者升级阵亡者离队()
    {
        新游戏();
        强化队伍();
        战场.镜像之战();
        foreach (小兵 xb in 战场.地图敌人.队伍)
            if (xb != null)
                xb.战斗力 = 0;
        // With slot 9 at 血量 0, the asserts expect 700 + 10 × 50 = 1200 gold, nine members, slot 9
        // null and 等级 2 on the other nine.
        wj.队伍[9].血量 = 0;
        打到结束();
        Assert.Equal(700 + 10 * 50, wj.金币);
        Assert.Equal(9, wj.队伍人数);
        Assert.Null(wj.队伍[9]);
        Assert.All(wj.队伍[..9], xb => Assert.Equal(2, xb.等级));
        Assert.Contains("战斗胜利!", 提示());
        Assert.False(战场.gameObject.activeSelf);
    }

    [Fact]
    public void 首页巨龙按钮打巨龙赢了巨龙入队队伍满了给一千万()
    {
        新游戏();
        强化队伍();
        找<提示弹框>().生成一条巨龙领主();
        点击(找<提示弹框>().首页巨龙按钮);
        巨龙领主 龙 = 战场.敌人小兵容器[2].Find("队伍兵种(Clone)").GetComponent<巨龙领主>();
        Assert.Equal(龙.xb.血量上限, 龙.血条.maxValue);
        Assert.Equal(1, 战场.敌人小兵数量);
        打到结束();
        Assert.Equal(11, wj.队伍人数);
        Assert.Equal(2, wj.队伍[10].兵种类型);
        Assert.EndsWith("%", wj.队伍[10].名称);
        Assert.Contains("品质的巨龙加入了你的队伍!", 提示());
        // Slots 11 to 49 all hold slot 0's unit, so 队伍人数 is 50 before the second dragon fight,
        // which must then pay 10,000,000 gold and leave the count at 50.
        for (int i = 11; i < 50; i++)
            wj.队伍[i] = wj.队伍[0];
        战场.生成巨龙战场();
        打到结束();
        Assert.Equal(700 + 10000000, wj.金币);
        Assert.Equal(50, wj.队伍人数);
    }

    [Fact]
    public void 打赢果园得食物打赢兽群得恶魔之心()
    {
        新游戏();
        强化队伍();
        找<游戏场景>().出征();
        地图队伍 果园 = new 地图队伍(1);
        int 食物 = 0;
        // Each enemy adds its 奖励粮食 plus 5 on top of 100, so 奖励粮食 3 and 4 give 117. The loop
        // dereferences every slot, so 地图队伍(1) must leave none null.
        foreach (小兵 xb in 果园.队伍)
            食物 += xb.奖励粮食 + 5;
        战场.进入战场(果园);
        打到结束();
        Assert.Equal(100 + 食物, wj.食物);
        地图队伍 兽群 = new 地图队伍(2);
        int 恶魔之心 = 0;
        // No base is added here, so wj.恶魔之心 is expected to be 0 before this reward.
        foreach (小兵 xb in 兽群.队伍)
            恶魔之心 += xb.奖励恶魔之心 + 5;
        战场.进入战场(兽群);
        打到结束();
        Assert.Equal(恶魔之心, wj.恶魔之心);
    }

    [Fact]
    public void 倍速循环开关关掉牧师远程和法师就不用治疗箭和魔法()
    {
        新游戏();
        int[] 倍速 = { 2, 4, 8, 1 };
        foreach (int n in 倍速)
        {
            战场.点击倍速();
            Assert.Equal(n, Time.timeScale);
            Assert.Equal("倍速×" + n, 战场.倍速文本.text);
        }
        wj.队伍 = 队伍("见习弓手", "冰法师", "见习牧师", "见习弓手", "见习弓手");
        wj.箭矢 = 100;
        地图队伍 敌人 = new 地图队伍(1);
        foreach (小兵 xb in 敌人.队伍)
            xb.血量 = 1000;
        战场.进入战场(敌人);
        // The stub Toggle starts on and fires onValueChanged only on a change. These lines run
        // each handler once with false, and turning the switches back on below runs it again with
        // true.
        战场.远程开关.isOn = false;
        战场.法师开关.isOn = false;
        战场.牧师开关.isOn = false;
        Assert.False(wj.远程射击);
        战场上的字(10);
        Assert.Equal(100, wj.箭矢);
        Assert.Equal(120, wj.队伍[1].蓝量);
        Assert.Equal(100, wj.队伍[2].蓝量);
        战场.远程开关.isOn = true;
        战场.法师开关.isOn = true;
        战场.牧师开关.isOn = true;
        战场上的字(10);
        Assert.True(wj.箭矢 < 100);
        Assert.True(wj.队伍[1].蓝量 < 120);
        Assert.True(wj.队伍[2].蓝量 < 100);
    }

    [Fact]
    public void 玩家的法师和牧师在战斗中施放技能()
    {
        新游戏();
        wj.队伍 = 队伍("见习牧师", "光明牧师", "圣职者", "大主教", "冰霜法师", "暗法师", "死灵法师", "魅魔术士", "炎术师", "民兵", "民兵");
        wj.队伍[10].血量 = 0;
        地图队伍 敌人 = new 地图队伍(2);
        敌人.队伍 = new 小兵[5];
        for (int i = 0; i < 5; i++)
        {
            敌人.队伍[i] = 单位("小恶魔");
            敌人.队伍[i].血量 = 1000;
            敌人.队伍[i].战斗力 = -1000;
        }
        战场.进入战场(敌人);
        HashSet<string> 字 = 战场上的字(40);
        // A skill only has to appear inside some collected text, but 冰墙术 must equal a whole text.
        foreach (string 技能 in new[] { "治疗术", "群体治疗", "光盾术", "回春术", "诅咒术", "复活术", "魅惑术", "烈焰风暴" })
            Assert.Contains(字, s => s.Contains(技能));
        Assert.Contains("冰墙术", 字);
        Assert.True(战场.敌人小兵数量 < 5);
        foreach (Transform 位置 in 战场.玩家小兵容器)
            if (位置.Find("队伍兵种(Clone)")?.GetComponent<小兵战斗>().xb.名称 == "冰霜法师")
                位置.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().释放冰墙(new List<Transform> { 战场.玩家冰墙容器[0] });
        Transform 墙位 = 战场.玩家冰墙容器[0];
        冰墙 墙 = 墙位.GetChild(墙位.childCount - 1).GetComponent<冰墙>();
        Assert.Equal(5, 墙.血量);
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.RunFrame();
            Assert.True(墙);
            墙.扣血();
        }
        // If 扣血 destroys the wall, Destroy only queues it. The stub marks it destroyed at the next
        // RunFrame, which is what makes 墙 false, so this frame must run before the check.
        EngineLoop.RunFrame();
        Assert.False(墙);
    }

    [Fact]
    public void 敌人的牧师治疗受伤的自己人法师攻击玩家()
    {
        新游戏();
        wj.队伍 = 队伍("民兵", "民兵", "民兵");
        地图队伍 敌人 = new 地图队伍(2);
        敌人.队伍 = new[] { 单位("恶魔祭司"), 单位("恶魔术士"), 单位("恶魔祭司"), 单位("冰霜法师"), 单位("暗法师") };
        foreach (小兵 xb in 敌人.队伍)
            xb.血量上限 = xb.血量 = 1000;
        战场.进入战场(敌人);
        bool 敌人冰墙 = false;
        bool 玩家战力下降 = false;
        HashSet<string> 字 = 战场上的字(30, () =>
        {
            // Runs after every frame and ORs into the flags, so a wall or a 战力下降 seen in any one
            // frame counts. An empty position makes ?. give null, and null > 0 is false.
            敌人冰墙 |= 战场.敌人冰墙容器.Exists(墙位 => 墙位.Find("冰墙(Clone)") != null);
            玩家战力下降 |= 战场.玩家小兵容器.Exists(位置 => 位置.Find("队伍兵种(Clone)")?.GetComponent<小兵战斗>().战力下降 > 0);
        });
        Assert.Contains(字, s => s.Contains("治疗术"));
        Assert.Contains(字, s => s.Contains("火球术"));
        Assert.True(敌人冰墙);
        Assert.True(玩家战力下降);
    }

    [Fact]
    public void 魅惑过来的敌人只算一次玩家全灭就失败()
    {
        新游戏();
        wj.队伍 = 队伍("魅魔术士");
        地图队伍 敌人 = new 地图队伍(2);
        敌人.队伍 = new[] { 单位("小恶魔"), 单位("小恶魔") };
        foreach (小兵 xb in 敌人.队伍)
        {
            xb.血量上限 = xb.血量 = 1000;
            xb.战斗力 = -1000;
        }
        战场.进入战场(敌人);
        // Stops as soon as the enemy count leaves 2, or after 60 game seconds, which is 1800
        // frames at timeScale 1.
        for (float t = 0; 战场.敌人小兵数量 == 2 && t < 60; t += Time.deltaTime)
            EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.Equal(1, 战场.敌人小兵数量);
        foreach (Transform 位置 in 战场.玩家小兵容器)
            位置.Find("队伍兵种(Clone)")?.GetComponent<小兵战斗>().血量变化(0, 1000);
        Assert.False(战场.战斗中);
        Assert.True(找<提示弹框>().失败弹层.activeSelf);
    }

    [Fact]
    public void 连打两场第二场每个队员只站一次()
    {
        新游戏();
        强化队伍();
        找<游戏场景>().出征();
        地图队伍 果园 = new 地图队伍(1);
        foreach (小兵 xb in 果园.队伍)
            xb.战斗力 = -1000;
        战场.进入战场(果园);
        for (int i = 0; i < 5; i++)
            wj.队伍[i].血量 = 0;
        打到结束();
        Assert.Equal(5, wj.队伍人数);
        战场.进入战场(new 地图队伍(1));
        EngineLoop.RunFrame();
        List<小兵> 站着的 = new List<小兵>();
        foreach (Transform 位置 in 战场.玩家小兵容器)
            if (位置.Find("队伍兵种(Clone)") != null)
                站着的.Add(位置.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb);
        Assert.Equal(5, 站着的.Count);
        // The set is smaller than the list whenever one 小兵 stands in two positions.
        Assert.Equal(5, new HashSet<小兵>(站着的).Count);
    }

    [Fact]
    public void 全军覆没打开失败弹层花一万救治队员()
    {
        新游戏();
        wj.队伍 = 队伍("民兵");
        地图队伍 敌人 = new 地图队伍(2);
        foreach (小兵 xb in 敌人.队伍)
            xb.战斗力 = 1000;
        战场.进入战场(敌人);
        打到结束();
        提示弹框 提示框 = 找<提示弹框>();
        Assert.True(提示框.失败弹层.activeSelf);
        Assert.False(提示框.呼救按钮.interactable);
        wj.金币 = 10000;
        提示框.失败弹框();
        点击(提示框.呼救按钮.gameObject);
        Assert.Equal(0, wj.金币);
        Assert.False(提示框.失败弹层.activeSelf);
        Assert.False(战场.gameObject.activeSelf);
        Assert.True(有存档);
    }

    [Fact]
    public void 失败后删档回到首页或者看广告救回队员()
    {
        新游戏();
        提示弹框 提示框 = 找<提示弹框>();
        提示框.失败弹框();
        找<广告>().点击救助大部分队员();
        Assert.False(提示框.失败弹层.activeSelf);
        Assert.Contains("您的大部分队员被救了回来!", 提示());
        Assert.InRange(wj.队伍人数, 7, 10);
        提示框.失败弹框();
        提示框.删档();
        Assert.False(有存档);
        Assert.False(找<首页>().王都页面.activeSelf);
        Assert.False(找<首页>().继续游戏按钮.GetComponent<Button>().interactable);
    }

    [Fact]
    public void 敌人一个没有进战场马上胜利倍速复原()
    {
        新游戏();
        找<游戏场景>().出征();
        wj.倍速 = 8;
        地图队伍 敌人 = new 地图队伍(2);
        敌人.队伍 = new 小兵[0];
        战场.进入战场(敌人);
        // wj.倍速 was 8 and there are no enemies, so this single frame must end the fight and reset
        // timeScale to 1.
        EngineLoop.RunFrame();
        Assert.False(战场.战斗中);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("战斗胜利!", 提示());
    }

    [Fact]
    public void 重击后回春治疗到底同一帧挨两下只死一次()
    {
        新游戏();
        wj.队伍 = 队伍("民兵", "民兵");
        地图队伍 敌人 = new 地图队伍(2);
        foreach (小兵 xb in 敌人.队伍)
        {
            xb.血量上限 = xb.血量 = 100000;
            xb.战斗力 = -1000;
        }
        // Slot 0 starts at 100 rather than 队伍's 50. The 11 seconds of 战场上的字 below are 330 frames
        // at timeScale 1.
        wj.队伍[0].血量 = 100;
        战场.进入战场(敌人);
        小兵战斗 重伤 = 战场.玩家小兵容器[0].Find("队伍兵种(Clone)").GetComponent<小兵战斗>();
        重伤.血量变化(0, 50);
        重伤.获得回春();
        战场上的字(11);
        Assert.False(重伤.持续治疗);
        Assert.Equal(60, wj.队伍[0].血量);
        小兵战斗 垂死 = 战场.玩家小兵容器[1].Find("队伍兵种(Clone)").GetComponent<小兵战斗>();
        // Two 50-point hits land on a unit at 血量 50 with no frame between them. The count must
        // fall from 2 to 1, not 0, and 战斗中 must stay true.
        垂死.血量变化(0, 50);
        垂死.血量变化(0, 50);
        Assert.Equal(1, 战场.玩家小兵数量);
        Assert.True(战场.战斗中);
    }

    [Fact]
    public void 范围魔法每格只打一次()
    {
        新游戏();
        wj.队伍 = 队伍("民兵", "民兵", "民兵");
        战场.进入战场(new 地图队伍(2));
        战场.生成敌人小兵(单位("小恶魔"), 战场.敌人小兵容器[2]);
        List<int> 格子 = 战场.玩家小兵容器[2].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().选择多个敌人(3, 战场.敌人小兵容器);
        // Sorting makes the order irrelevant; a cell chosen twice would show up as a seventh
        // entry.
        格子.Sort();
        Assert.Equal(new List<int> { 1, 2, 3, 6, 7, 8 }, 格子);
    }
}
