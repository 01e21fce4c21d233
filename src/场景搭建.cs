/*
 * Creates the scene in a fixed order: a hidden Resources holder with the templates that pages
 * clone, then each page as a child of Canvas, then the page scripts' public fields and the
 * buttons' listeners. Templates must exist before pages are wired, and each page before any
 * listener bound to it as a method group. Only 首页, 提示条 and 广告脚本 start shown under Canvas, so a new
 * run opens on 首页. The names given here are the ones the game's Find calls and the host's paths
 * look up.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//搭建游戏场景：代替Unity场景文件，生成画布、各个页面和预制体，并像场景一样连好每个脚本的公共字段
public static class 场景搭建
{
    public static void 搭建()
    {
        Transform 画布 = 物体("Canvas", null).transform;
        // Resources is hidden while the templates inside stay active themselves, so clones put
        // under a shown page come out shown, and the host's path search never reaches the
        // templates.
        Transform 资源 = 物体("Resources", null, false).transform;

        //预制体
        GameObject 黑条预制 = 物体("黑条", 资源);
        黑条预制.AddComponent<黑条>();
        黑条预制.AddComponent<Button>();
        // The child is named Text because the label of each bar is read through Find("Text").
        文本("Text", 黑条预制.transform);
        GameObject 队伍位置 = 物体("队伍位置", 资源);
        队伍位置.AddComponent<Image>();
        GameObject 队伍兵种 = 物体("队伍兵种", 资源);
        队伍兵种.AddComponent<Text>();
        队伍兵种.AddComponent<Button>();
        GameObject 伤字 = 文本("伤字", 资源, "伤").gameObject;
        GameObject 小兵位置 = 物体("小兵位置", 资源);
        小兵位置.AddComponent<Image>();
        GameObject 受死字体 = 文本("受死字体", 资源, "X").gameObject;
        GameObject 伤害文字 = 文本("伤害文字", 资源).gameObject;
        GameObject 待招募兵种 = 物体("待招募兵种", 资源);
        文本("兵种名称", 待招募兵种.transform);
        文本("兵种价格", 待招募兵种.transform);
        // The recruit button nests as 待招募兵种/招募按钮/按钮, with its label one level further down.
        按钮("按钮", 物体("招募按钮", 待招募兵种.transform).transform, null);
        GameObject 队伍按钮 = 按钮("队伍按钮", 资源, null).gameObject;
        Transform 预制 = 物体("Prefab", 资源).transform;
        // The 冰墙 template under Prefab is only a Text; no 冰墙 component is added to it here.
        文本("冰墙", 预制);
        GameObject 龙 = 物体("龙", 预制);
        龙.AddComponent<Image>();
        foreach (string 条 in new string[] { "血条", "蓝条", "蓄力条" })
        {
            // The dragon template carries three sliders, one per bar name.
            组件<Slider>(条, 龙.transform);
        }
        foreach (string 立绘 in new string[] { "小龙女", "波多", "法爷", "咩咩第一阶段", "咩咩第二阶段" })
        {
            物体(立绘, 预制);
        }

        //首页
        首页 首页 = 组件<首页>("首页", 画布);
        GameObject 王都页面 = 物体("王都页面", 画布, false);
        // 游戏场景脚本 lives inside 王都页面, so hiding the capital page hides it too.
        游戏场景 游戏场景 = 组件<游戏场景>("游戏场景脚本", 王都页面.transform);
        出征脚本 出征 = 组件<出征脚本>("出征脚本", 画布, false);
        队伍页面 队伍页面 = 组件<队伍页面>("队伍页面", 画布, false);
        招募兵种 招募 = 组件<招募兵种>("招募脚本", 画布, false);
        市场交易 市场 = 组件<市场交易>("市场脚本", 画布, false);
        英雄 英雄 = 组件<英雄>("英雄面板", 画布, false);
        战场脚本 战场 = 组件<战场脚本>("战场脚本", 画布, false);
        提示弹框 提示 = 组件<提示弹框>("提示框", 画布, false);
        GameObject 失败弹层 = 物体("失败弹层", 画布, false);
        GameObject 国王奖赏面板 = 物体("国王奖赏面板", 画布, false);
        GameObject 大结局页面 = 物体("大结局页面", 画布, false);
        Transform 提示条 = 物体("提示条", 画布).transform;
        广告 广告 = 组件<广告>("广告脚本", 画布);

        首页.开始游戏提示文字页面 = 物体("开始游戏提示文字页面", 首页.transform, false);
        // This button only shows the intro page; the 进入王都按钮 inside that page starts the new save.
        首页.开始游戏按钮 = 按钮("开始游戏按钮", 首页.transform, () => 首页.开始游戏提示文字页面.SetActive(true)).gameObject;
        按钮("进入王都按钮", 首页.开始游戏提示文字页面.transform, 首页.点击去首都创建新存档);
        首页.继续游戏按钮 = 按钮("继续游戏按钮", 首页.transform, 首页.点击继续游戏直接进入王都页面).gameObject;
        首页.数据库文本 = 文本("数据库文本", 首页.transform);
        首页.王都页面 = 王都页面;
        首页.游戏场景脚本 = 游戏场景;

        //王都页面
        游戏场景.出征脚本 = 出征;
        游戏场景.提示框 = 提示;
        游戏场景.玩家财产文本 = 文本("玩家财产文本", 游戏场景.transform);
        // A field of 提示弹框 set to a button placed on the capital page, hidden until 游戏场景 shows it.
        提示.首页巨龙按钮 = 按钮("首页巨龙按钮", 王都页面.transform, 战场.生成巨龙战场, false).gameObject;

        //野外页面
        出征.提示框 = 提示;
        出征.地图名称 = 文本("地图名称", 出征.transform);
        出征.队伍按钮容器 = 物体("队伍按钮容器", 出征.transform).transform;
        出征.队伍按钮 = 队伍按钮;
        出征.进军按钮 = 按钮("进军按钮", 出征.transform, 出征.进军).gameObject;
        出征.村庄按钮 = 按钮("村庄按钮", 出征.transform, 出征.点击村庄).gameObject;
        出征.回城按钮 = 按钮("回城按钮", 出征.transform, 出征.点击回城).gameObject;
        出征.蛋糕按钮 = 按钮("蛋糕按钮", 出征.transform, 广告.点击野外招募高级兵).gameObject;

        //队伍页面
        队伍页面.队伍容器 = 物体("队伍容器", 队伍页面.transform).transform;
        队伍页面.队伍位置 = 队伍位置;
        队伍页面.队伍兵种 = 队伍兵种;
        队伍页面.伤字 = 伤字;
        队伍页面.队员详情面板 = 物体("队员详情面板", 队伍页面.transform, false);
        Transform 队员详情 = 物体("队员详情", 队伍页面.队员详情面板.transform).transform;
        文本("队员名称", 队员详情);
        文本("队员属性", 队员详情);
        队伍页面.改名页面 = 物体("改名页面", 队伍页面.transform, false);
        队伍页面.改名输入框 = 组件<InputField>("改名输入框", 队伍页面.改名页面.transform);
        队伍页面.游戏场景脚本 = 游戏场景;
        队伍页面.首页 = 首页;
        // The sprites carry only a name, enough to tell highlighted slots from default ones.
        队伍页面.高亮 = new Sprite { name = "高亮" };
        队伍页面.默认 = new Sprite { name = "默认" };

        //招募页面
        招募.游戏场景脚本 = 游戏场景;
        招募.提示框 = 提示;
        招募.玩家队伍容器 = 物体("玩家队伍容器", 招募.transform).transform;
        招募.招募队伍容器 = 物体("招募队伍容器", 招募.transform).transform;
        招募.招募队伍容器2 = 物体("招募队伍容器2", 招募.transform).transform;
        招募.队伍位置 = 队伍位置;
        招募.队伍兵种 = 队伍兵种;
        招募.待招募兵种 = 待招募兵种;
        // Each lambda passes a pool index from 0 to 2; the fourth button goes to the ad script
        // instead.
        招募.按钮1 = 按钮("按钮1", 招募.transform, () => 招募.点击招募按钮刷新招募队伍池(0));
        招募.按钮2 = 按钮("按钮2", 招募.transform, () => 招募.点击招募按钮刷新招募队伍池(1));
        招募.按钮3 = 按钮("按钮3", 招募.transform, () => 招募.点击招募按钮刷新招募队伍池(2));
        招募.按钮4 = 按钮("按钮4", 招募.transform, 广告.点击招募高级兵);

        //市场
        市场.游戏场景脚本 = 游戏场景;
        市场.市场名称 = 文本("市场名称", 市场.transform);
        市场.市场提示 = 文本("市场提示", 市场.transform, "买入每个2金币，卖出每个1金币").gameObject;
        市场.买粮食按钮 = 按钮("买粮食按钮", 市场.transform, null);
        市场.买箭矢按钮 = 按钮("买箭矢按钮", 市场.transform, null);
        市场.卖粮食按钮 = 按钮("卖粮食按钮", 市场.transform, null);
        市场.卖箭矢按钮 = 按钮("卖箭矢按钮", 市场.transform, null);
        市场.交易详情页面 = 物体("交易详情页面", 市场.transform, false);
        Transform 交易详情 = 市场.交易详情页面.transform;
        市场.滑动条 = 组件<Slider>("滑动条", 交易详情);
        市场.当前值文本 = 文本("当前值文本", 交易详情);
        市场.最小值文本 = 文本("最小值文本", 交易详情);
        市场.最大值文本 = 文本("最大值文本", 交易详情);
        市场.当前消耗金币文本 = 文本("当前消耗金币文本", 交易详情);
        市场.确定购买按钮 = 按钮("确定购买按钮", 交易详情, null);

        //英雄
        英雄.标题 = 文本("标题", 英雄.transform, "英雄");
        英雄.内容 = 文本("内容", 英雄.transform);
        英雄.提示脚本 = 提示;
        英雄.游戏场景脚本 = 游戏场景;

        //战场
        战场.游戏场景脚本 = 游戏场景;
        战场.提示框 = 提示;
        战场.牧师开关 = 组件<Toggle>("牧师开关", 战场.transform);
        战场.远程开关 = 组件<Toggle>("远程开关", 战场.transform);
        战场.法师开关 = 组件<Toggle>("法师开关", 战场.transform);
        战场.战斗队伍容器 = 物体("战斗队伍容器", 战场.transform).transform;
        战场.小兵位置 = 小兵位置;
        战场.小兵单位 = 队伍兵种;
        战场.受死字体 = 受死字体;
        战场.伤害文字 = 伤害文字;
        战场.牧师蓝量文本 = 文本("牧师蓝量文本", 战场.transform);
        战场.箭矢文本 = 文本("箭矢文本", 战场.transform);
        战场.魔法师蓝量文本 = 文本("魔法师蓝量文本", 战场.transform);
        战场.倍速文本 = 文本("倍速文本", 战场.transform);

        //提示弹框
        提示.游戏场景脚本 = 游戏场景;
        提示.市场脚本 = 市场;
        提示.出征脚本 = 出征;
        提示.战场脚本 = 战场;
        提示.广告脚本 = 广告;
        提示.首页脚本 = 首页;
        提示.标题文本 = 文本("标题文本", 提示.transform);
        提示.内容文本 = 文本("内容文本", 提示.transform);
        提示.消耗金币文本 = 文本("消耗金币文本", 提示.transform);
        提示.取消按钮 = 按钮("取消按钮", 提示.transform, null);
        // 按钮 always adds a child named Text, so these lookups always succeed.
        提示.取消按钮文本 = 提示.取消按钮.transform.Find("Text").GetComponent<Text>();
        提示.确定按钮 = 按钮("确定按钮", 提示.transform, null);
        提示.确定按钮文本 = 提示.确定按钮.transform.Find("Text").GetComponent<Text>();
        // Closing just hides the dialog without calling into 提示弹框.
        提示.关闭面板按钮 = 按钮("关闭面板按钮", 提示.transform, () => 提示.gameObject.SetActive(false)).gameObject;
        提示.失败弹层 = 失败弹层;
        提示.呼救按钮 = 按钮("呼救按钮", 失败弹层.transform, 提示.花一万救治队员);
        提示.黑条 = 黑条预制;
        提示.提示条 = 提示条;
        提示.国王奖赏面板 = 国王奖赏面板;
        提示.内容 = 文本("内容", 国王奖赏面板.transform);
        提示.大结局页面 = 大结局页面;
        文本("大结局", 大结局页面.transform, "您打败了恶魔领主咩咩，王国迎来了和平！");

        //广告
        广告.游戏场景脚本 = 游戏场景;
        广告.招募脚本 = 招募;
        广告.提示脚本 = 提示;
        广告.市场脚本 = 市场;
        广告.首页 = 首页;
    }

    private static GameObject 物体(string 名称, Transform 父, bool 显示 = true)
    {
        // With a null 父 the object stays a root; otherwise it is parented and its anchored
        // position zeroed, and its shown state is set last from 显示.
        GameObject g = new GameObject(名称);
        if (父 != null)
        {
            g.transform.SetParent(父);
            g.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        g.SetActive(显示);
        return g;
    }

    private static T 组件<T>(string 名称, Transform 父, bool 显示 = true) where T : Component, new()
    {
        return 物体(名称, 父, 显示).AddComponent<T>();
    }

    private static Text 文本(string 名称, Transform 父, string 内容 = "")
    {
        // Text objects are always created shown, with 内容 empty by default.
        Text t = 组件<Text>(名称, 父);
        t.text = 内容;
        return t;
    }

    private static Button 按钮(string 名称, Transform 父, UnityAction 点击, bool 显示 = true)
    {
        // 显示 applies to the button only; its label, named Text and reading the button's own name,
        // is always shown, and a null 点击 leaves the button with no listener.
        Button b = 组件<Button>(名称, 父, 显示);
        文本("Text", b.transform, 名称);
        if (点击 != null)
        {
            b.onClick.AddListener(点击);
        }
        return b;
    }
}
