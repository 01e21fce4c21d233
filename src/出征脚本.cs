/*
 * Shows the field map or, when 所在地图 is 2, one floor of a demon castle, each kept on 玩家.单例 as an
 * array of 地图大小 groups with null in empty slots. 刷新场景 rolls a new array and hands over to 回到野外,
 * which rebuilds one button per group and decides whether 进军 is offered. 进军 adds a day or a floor
 * and rolls again. Clicking a group, the village or the return button opens the shared 提示弹框 with a
 * mode number chosen here.
 */
using UnityEngine;
using UnityEngine.UI;

//野外页面：野外地图和恶魔城
public class 出征脚本 : MonoBehaviour
{
    public 提示弹框 提示框;
    public Transform 队伍按钮容器;
    public GameObject 队伍按钮;
    public Text 地图名称;
    public GameObject 进军按钮;
    public GameObject 村庄按钮;
    public GameObject 回城按钮;
    public GameObject 蛋糕按钮;

    //野外地图和恶魔城地图的长度一样，空位是null
    private const int 地图大小 = 6;

    private 地图队伍[] 当前地图()
    {
        return 玩家.单例.所在地图 == 2 ? 玩家.单例.恶魔城队伍 : 玩家.单例.野外地图队伍;
    }

    public void 回到野外()
    {
        // With no array yet, as after 游戏场景.出征 clears it, a map is rolled; 刷新场景 stores one before
        // calling back here, so this does not loop.
        if (当前地图() == null)
        {
            刷新场景();
            return;
        }
        gameObject.SetActive(true);
        int childCount = 队伍按钮容器.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Destroy(队伍按钮容器.GetChild(i).gameObject);
        }
        地图名称.text = 玩家.单例.所在地图 == 2 ? string.Format("恶魔城第{0}层", 玩家.单例.行军层数) : string.Format("野外第{0}天", 玩家.单例.外出天数);
        foreach (地图队伍 dd in 当前地图())
        {
            if (dd != null)
            {
                GameObject an = Instantiate(队伍按钮, 队伍按钮容器);
                an.transform.Find("Text").GetComponent<Text>().text = string.Format("{0}({1})", 势力名称(dd.势力), dd.队伍.Length);
                // Each foreach pass has its own dd, so each button opens its own group.
                an.GetComponent<Button>().onClick.AddListener(() => 点击队伍(dd));
            }
        }
        判断是否可以进军();
    }

    public void 刷新场景()
    {
        玩家 wj = 玩家.单例;
        地图队伍[] 地图 = new 地图队伍[地图大小];
        if (wj.所在地图 == 2)
        {
            if (wj.行军层数 < wj.恶魔城层数)
            {
                // Floors below the top hold 1 to 3 demon groups, since the upper bound of
                // Random.Range for ints is exclusive.
                int 数量 = Random.Range(1, 4);
                for (int i = 0; i < 数量; i++)
                {
                    地图[i] = new 地图队伍(2);
                }
            }
            else
            {
                //顶层是恶魔城自己的队伍
                地图[0] = wj.玩家点击野外恶魔城;
            }
            wj.恶魔城队伍 = 地图;
        }
        else
        {
            // 2 to 4 groups, each an orchard (1) or a beast pack (2).
            int 数量 = Random.Range(2, 5);
            for (int i = 0; i < 数量; i++)
            {
                地图[i] = new 地图队伍(Random.Range(1, 3));
            }
            int 恶魔城 = 0;
            // The highest threshold reached wins: 35 days out gives a castle of faction 30.
            foreach (int 天数 in new int[] { 10, 30, 50, 100 })
            {
                if (wj.外出天数 >= 天数)
                {
                    恶魔城 = 天数;
                }
            }
            if (恶魔城 > 0)
            {
                // The slots add up: at most 4 groups, one castle and, from 100 days, one nest fill
                // all 6.
                地图[数量++] = new 地图队伍(恶魔城);
            }
            if (wj.外出天数 >= 100)
            {
                地图[数量] = new 地图队伍(8);
            }
            wj.野外地图队伍 = 地图;
            wj.蛋糕卖兵倍数 = Random.Range(1, 11);
            蛋糕按钮.SetActive(true);
        }
        回到野外();
    }

    //没有兽群了才可以进军，恶魔城顶层不能进军
    public void 判断是否可以进军()
    {
        bool 可以进军 = !(玩家.单例.所在地图 == 2 && 玩家.单例.行军层数 >= 玩家.单例.恶魔城层数);
        foreach (地图队伍 dd in 当前地图())
        {
            if (dd != null && dd.势力 == 2)
            {
                可以进军 = false;
            }
        }
        进军按钮.SetActive(可以进军);
    }

    public void 进军()
    {
        if (玩家.单例.所在地图 == 2)
        {
            玩家.单例.行军层数++;
        }
        else
        {
            玩家.单例.外出天数++;
        }
        刷新场景();
    }

    public void 点击队伍(地图队伍 dd)
    {
        // In the field a nest or castle asks to enter; its floors are 1 for faction 8, else
        // faction / 10, so 10, 30, 50 and 100 give 1, 3, 5 and 10.
        if (玩家.单例.所在地图 == 1 && (dd.势力 == 8 || dd.势力 >= 10))
        {
            玩家.单例.玩家点击野外恶魔城 = dd;
            玩家.单例.恶魔城层数 = dd.势力 == 8 ? 1 : dd.势力 / 10;
            提示框.打开弹框(dd, 2, string.Format("{0}共{1}层，要进入吗？", 势力名称(dd.势力), 玩家.单例.恶魔城层数), 势力名称(dd.势力));
        }
        else
        {
            玩家.单例.玩家点击野外队伍 = dd;
            string 名单 = "";
            foreach (小兵 xb in dd.队伍)
            {
                名单 += xb.名称 + " ";
            }
            提示框.打开弹框(dd, 1, 名单, 势力名称(dd.势力));
        }
    }

    public void 点击村庄()
    {
        提示框.打开弹框(null, 0, "村民愿意和您交易粮食和箭矢。", "村庄");
    }

    public void 点击回城()
    {
        玩家 wj = 玩家.单例;
        // The food cost is members × 3 × days out: 5 members after 4 days cost 60.
        提示框.打开弹框(null, 3, string.Format("回城需要{0}天，消耗食物{1}", wj.外出天数, wj.队伍人数 * 3 * wj.外出天数), "回城");
    }

    private string 势力名称(int 势力)
    {
        // Every code other than 1, 2 and 8 is named 恶魔城.
        return 势力 == 1 ? "果园" : 势力 == 2 ? "兽群" : 势力 == 8 ? "恶魔巢穴" : "恶魔城";
    }
}
