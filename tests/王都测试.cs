/*
 * Tests the capital's pages in a fresh game: the team list and renaming, the recruitment pools and
 * their levels and prices, hero draws and hiring, the city shop, the gold ad and passing a day.
 * Each test starts with 新游戏 and drives page methods or clicks. It then checks the player
 * singleton, the shown texts and the toasts, and some tests reload or check the save.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 王都测试 : 游戏测试
{
    [Fact]
    public void 队伍页面列出队员点击看详情并且改名()
    {
        新游戏();
        // Militia have 5 HP, so losing 2 should show up as 3/5 in the detail panel.
        wj.队伍[1].血量 -= 2;
        队伍页面 页面 = 找<队伍页面>();
        页面.进入队伍页面();
        EngineLoop.RunFrame();
        // One row per team slot, 50 in all, filled or not.
        Assert.Equal(50, 页面.队伍容器.childCount);
        Transform 第二个 = 页面.队伍容器.GetChild(1).Find("队伍兵种(Clone)");
        Assert.Equal("1级\n民兵\n近战", 文字(第二个));
        Assert.Equal(2, 第二个.childCount);
        点击(第二个.gameObject);
        Assert.True(页面.队员详情面板.activeSelf);
        // Only the clicked row gets the highlight sprite; the others keep the default.
        Assert.Same(页面.高亮, 页面.队伍容器.GetChild(1).GetComponent<Image>().sprite);
        Assert.Same(页面.默认, 页面.队伍容器.GetChild(0).GetComponent<Image>().sprite);
        Assert.Contains("血量：3/5", 文字(页面.队员详情面板.transform.Find("队员详情/队员属性")));
        页面.点击修改名称按钮();
        Assert.Equal("民兵", 页面.改名输入框.text);
        页面.改名输入框.text = "阿强";
        页面.确定改名();
        Assert.Equal("阿强", wj.队伍[1].名称);
        Assert.Equal("阿强", 文字(第二个));
        Assert.Equal("阿强", 文字(页面.队员详情面板.transform.Find("队员详情/队员名称")));
        页面.返回首都页面();
        Assert.True(有存档);
    }

    [Fact]
    public void 招募页面刷新招募池并且招募新兵()
    {
        新游戏();
        招募兵种 招募 = 找<招募兵种>();
        招募.进入招募页面();
        EngineLoop.RunFrame();
        int 有人 = 0;
        for (int i = 0; i < 招募.玩家队伍容器.childCount; i++)
            有人 += 招募.玩家队伍容器.GetChild(i).childCount;
        // The ten starting militia occupy exactly ten of the rows.
        Assert.Equal(10, 有人);
        wj.金币 = 10000;
        点击(招募.按钮1.gameObject);
        // Refreshing the first pool costs 10 gold: 10000 becomes 9990.
        Assert.Equal(9990, wj.金币);
        Assert.Equal(5, 招募.招募队伍容器.childCount);
        Assert.Equal(5, 招募.招募队伍容器2.childCount);
        Transform 新兵 = 招募.招募队伍容器.GetChild(0);
        string 名称 = 文字(新兵.Find("兵种名称"));
        int 价格 = int.Parse(文字(新兵.Find("兵种价格")));
        点击(新兵.Find("招募按钮/按钮").gameObject);
        Assert.Equal(9990 - 价格, wj.金币);
        // The recruit takes the first free slot, index 10, after the ten militia.
        Assert.Equal(名称, wj.队伍[10].名称);
        Assert.Equal(4, 招募.招募队伍容器.childCount);
        // With no gold, both recruiting and refreshing must fail with a toast and leave the pool
        // at four.
        wj.金币 = 0;
        点击(招募.招募队伍容器.GetChild(0).Find("招募按钮/按钮").gameObject);
        Assert.Contains("钱不够!", 提示());
        点击(招募.按钮2.gameObject);
        Assert.Contains("您的金币不够!", 提示());
        Assert.Equal(4, 招募.招募队伍容器.childCount);
        招募.回首都页面();
        Assert.False(招募.gameObject.activeSelf);
        Assert.Contains("金币：0", 找<游戏场景>().玩家财产文本.text);
    }

    [Fact]
    public void 刷新招募池按价格给出不同等级()
    {
        新游戏();
        wj.金币 = 2000;
        招募兵种 招募 = 找<招募兵种>();
        招募.进入招募页面();
        招募.点击招募按钮刷新招募队伍池(1);
        // The first pool gives levels 2 to 5 and the second gives levels 3 to 7; together the two
        // refreshes bring gold from 2000 to 900.
        Assert.All(wj.待招募队伍, xb => Assert.InRange(xb.等级, 2, 5));
        招募.点击招募按钮刷新招募队伍池(2);
        Assert.Equal(900, wj.金币);
        Assert.All(wj.待招募队伍2, xb => Assert.InRange(xb.等级, 3, 7));
    }

    [Fact]
    public void 看广告招募高级兵每第五次更高级()
    {
        新游戏();
        找<招募兵种>().进入招募页面();
        bool 七八级 = false;
        for (int i = 1; i <= 15; i++)
        {
            找<广告>().点击招募高级兵();
            Assert.Equal(5, wj.待招募队伍.Count);
            // Levels are 4 to 8, except on every fifth draw, when the floor rises to 6.
            Assert.All(wj.待招募队伍, xb => Assert.InRange(xb.等级, i % 5 != 0 ? 4 : 6, 8));
            // 招募次数 runs 1, 2, 3, 4, then 0 on the fifth draw, so it restarts after each higher
            // draw.
            Assert.Equal(i % 5, wj.招募次数);
            if (i % 5 == 0)
                七八级 |= wj.待招募队伍.Exists(xb => xb.等级 > 6) || wj.待招募队伍2.Exists(xb => xb.等级 > 6);
        }
        Assert.True(七八级);
        Assert.Contains("一队高级职业出现在您的面前!", 提示());
    }

    [Fact]
    public void 抽英雄花一万第五十二十次更好雇佣进队伍()
    {
        新游戏();
        英雄 英雄 = 找<英雄>();
        英雄.打开面板();
        Assert.Contains("您的余额不足1万!", 提示());
        wj.金币 = 100000000;
        string[] 名称 = { "中级英雄", "高级英雄", "中级英雄", "顶级英雄" };
        for (int i = 0; i < 4; i++)
        {
            // Sets the count so this draw is the 5th, 10th, 15th and 20th in turn, which are
            // expected to give a mid, high, mid and top hero.
            wj.抽取英雄次数 = 4 + 5 * i;
            英雄.选择按钮(0);
            Assert.Equal(名称[i], 英雄.xb.名称);
            Assert.StartsWith(名称[i], 英雄.内容.text);
        }
        // Four draws at 10000 each cost 40000.
        Assert.Equal(100000000 - 40000, wj.金币);
        Assert.True(英雄.gameObject.activeSelf);
        long 金币 = wj.金币;
        // Button 1 hires the drawn hero into slot 10, charges its price and closes the panel.
        英雄.选择按钮(1);
        Assert.Same(英雄.xb, wj.队伍[10]);
        Assert.Equal(金币 - 英雄.xb.价格, wj.金币);
        Assert.False(英雄.gameObject.activeSelf);
    }

    [Fact]
    public void 雇佣英雄钱不够或者队伍满了()
    {
        新游戏();
        wj.金币 = 10000;
        英雄 英雄 = 找<英雄>();
        英雄.打开面板();
        英雄.选择按钮(1);
        Assert.Contains("您的余额不足!", 提示());
        wj.金币 = 100000000;
        // Fills all 50 slots, so hiring must be refused and the count stays at 50.
        for (int i = 0; i < 50; i++)
            wj.队伍[i] = 单位("民兵");
        英雄.选择按钮(1);
        Assert.Contains("您的队伍已满!", 提示());
        Assert.Equal(50, wj.队伍人数);
    }

    [Fact]
    public void 城内商铺买卖粮食和箭矢()
    {
        新游戏();
        市场交易 市场 = 找<市场交易>();
        市场.点开市场(0);
        Assert.Equal("城内商铺", 市场.市场名称.text);
        点击(市场.买粮食按钮.gameObject);
        Assert.Equal(100, 市场.滑动条.maxValue);
        市场.滑动条.value = 60;
        // 60 food at 2 gold each costs 120.
        Assert.Equal("120", 市场.当前消耗金币文本.text);
        点击(市场.确定购买按钮.gameObject);
        // Food goes from 100 to 160 and gold from 700 to 580.
        Assert.Equal(160, wj.食物);
        Assert.Equal(580, wj.金币);
        点击(市场.卖粮食按钮.gameObject);
        // The slider clamps 1000 down to its maximum, so all 160 food are sold; gold rises from
        // 580 to 740, 1 gold each.
        市场.滑动条.value = 1000;
        点击(市场.确定购买按钮.gameObject);
        Assert.Equal(0, wj.食物);
        Assert.Equal(740, wj.金币);
        点击(市场.买箭矢按钮.gameObject);
        Assert.Equal(200, 市场.滑动条.maxValue);
        市场.滑动条.value = 200;
        点击(市场.确定购买按钮.gameObject);
        Assert.Equal(200, wj.箭矢);
        // 200 arrows cost 400: 740 becomes 340.
        Assert.Contains("金币：340", 找<游戏场景>().玩家财产文本.text);
    }

    [Fact]
    public void 看广告给一万金币并且存档()
    {
        新游戏();
        找<广告>().点击给金币();
        Assert.Equal(10700, wj.金币);
        Assert.Contains("金币：10700", 找<游戏场景>().玩家财产文本.text);
        Assert.Contains("金币+10000", 提示());
        wj.金币 = 0;
        // The restored 10700 shows that the ad reward was saved.
        找<首页>().读取存档();
        Assert.Equal(10700, wj.金币);
    }

    [Fact]
    public void 过一天日期加一每个队员吃食物()
    {
        新游戏();
        // With argument 2, the ten militia eat 20 food: 100 becomes 80 and the date moves to 1.
        找<游戏场景>().天数加一(2);
        Assert.Equal(1, wj.日期);
        Assert.Equal(80, wj.食物);
    }
}
