/*
 * Tests the start page: the unit database text, the continue button's dependence on a save,
 * starting, saving, continuing (including continuing onto the field map), deleting the save,
 * quitting and the group-join button, plus checks on the skill data. Quitting is observed through
 * Application.quitting, and opening a URL as a line written to the console.
 */
using System;
using System.IO;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 首页测试 : 游戏测试
{
    [Fact]
    public void 启动时显示王国数据库没有存档不能继续并且广告加载了五个位置()
    {
        首页 首页 = 找<首页>();
        Assert.StartsWith("民兵: 等级:1 血量:5", 首页.数据库文本.text);
        Assert.False(首页.继续游戏按钮.GetComponent<Button>().interactable);
        新游戏();
        广告 广告 = 找<广告>();
        // Showing each of the five reward placements once adds 50000 to the starting 700.
        foreach (string 位置 in new[] { 广告.给金币, 广告.招募高级兵种, 广告.野外打开商店, 广告.野外回城, 广告.野外招募高级兵种 })
            ATRewardedVideo.Instance.showAd(位置);
        Assert.Equal(50700, wj.金币);
    }

    [Fact]
    public void 新游戏进入王都有700金币100食物和十个民兵()
    {
        新游戏();
        Assert.True(找<首页>().王都页面.activeSelf);
        Assert.Equal(10, wj.队伍人数);
        Assert.All(wj.队伍[..10], xb => Assert.Equal("民兵", xb.名称));
        Assert.Contains("金币：700\n食物：100", 找<游戏场景>().玩家财产文本.text);
        Assert.False(找<出征脚本>().gameObject.activeSelf);
    }

    [Fact]
    public void 返回首页会存档并且可以继续游戏()
    {
        新游戏();
        找<首页>().从游戏页面返回首页();
        Assert.True(有存档);
        Assert.False(找<首页>().王都页面.activeSelf);
        Assert.True(找<首页>().继续游戏按钮.GetComponent<Button>().interactable);
    }

    [Fact]
    public void 继续游戏读回存档里的玩家()
    {
        新游戏();
        wj.金币 = 1234;
        wj.队伍[0].名称 = "阿强";
        找<首页>().从游戏页面返回首页();
        wj.金币 = 5;
        // Clearing gold and team shows that continuing restores them from the save, not from
        // memory.
        wj.队伍 = new 小兵[50];
        点击(找<首页>().继续游戏按钮);
        Assert.Equal(1234, wj.金币);
        Assert.Equal("阿强", wj.队伍[0].名称);
        Assert.Contains("金币：1234", 找<游戏场景>().玩家财产文本.text);
    }

    [Fact]
    public void 存档在野外时继续游戏回到同一张野外地图()
    {
        新游戏();
        找<游戏场景>().出征();
        int 队伍数 = 找<出征脚本>().队伍按钮容器.childCount;
        找<首页>().从游戏页面返回首页();
        // The field page is hidden first, so the check below shows that continuing reopens it with
        // the same number of team buttons.
        找<出征脚本>().gameObject.SetActive(false);
        找<首页>().点击继续游戏直接进入王都页面();
        EngineLoop.RunFrame();
        Assert.True(找<出征脚本>().gameObject.activeSelf);
        Assert.Equal(队伍数, 找<出征脚本>().队伍按钮容器.childCount);
    }

    [Fact]
    public void 删除存档后不能继续游戏()
    {
        新游戏();
        找<首页>().从游戏页面返回首页();
        找<首页>().删除存档();
        Assert.False(有存档);
        Assert.False(找<首页>().继续游戏按钮.GetComponent<Button>().interactable);
    }

    [Fact]
    public void 数据库列出每组单位和技能()
    {
        首页 首页 = 找<首页>();
        string[] 第一个 = { "民兵: ", "小恶魔: ", "野猪: ", "小龙女: ", "冰龙: " };
        for (int i = 0; i < 5; i++)
        {
            首页.点击数据库(i);
            Assert.StartsWith(第一个[i], 首页.数据库文本.text);
        }
        // Index 5 lists skills instead of units, and the listing leaves out the skill type.
        首页.点击数据库(5);
        Assert.StartsWith("冰箭术: 等级:1 魔法属性:0 所需蓝量:20 战斗力:40", 首页.数据库文本.text);
        Assert.DoesNotContain("技能类型", 首页.数据库文本.text);
    }

    [Fact]
    public void 退出游戏结束运行加群交给OpenURL()
    {
        bool 退出 = false;
        Action 监听 = () => 退出 = true;
        Application.quitting += 监听;
        找<首页>().退出游戏();
        Application.quitting -= 监听;
        Assert.True(退出);
        TextWriter 原来 = Console.Out;
        StringWriter 输出 = new StringWriter();
        Console.SetOut(输出);
        找<首页>().特别好用一点就行的一件加群功能();
        Console.SetOut(原来);
        Assert.StartsWith("OpenURL: mqqopensdkapi://bizAgent/qm/qr?url=", 输出.ToString());
    }

    [Fact]
    public void 数据里每种技能都是某个单位的技能()
    {
        System.Collections.Generic.HashSet<int> 类型 = new System.Collections.Generic.HashSet<int>();
        foreach (var 组 in new[] { 数据.单例.王国单位, 数据.单例.特殊单位, 数据.单例.精英单位 })
            foreach (小兵 xb in 组)
                if (xb.技能 != -1)
                    类型.Add(数据.单例.技能列表[xb.技能].技能类型);
        // The skill types used by kingdom, special and elite units, sorted, must be exactly these;
        // type 2 is not among them.
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 7, 8 }, new System.Collections.Generic.SortedSet<int>(类型));
        Assert.Equal("群体治疗", 数据.单例.技能列表[单位("大主教").技能].名称);
    }
}
