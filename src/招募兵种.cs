/*
 * Runs the barracks recruit screen. It rolls two pools of recruitable units into 玩家.单例.待招募队伍 and
 * 待招募队伍2, shows them as priced entries, and moves a bought unit into the first empty slot of the
 * player's team. Pools are refreshed either by 点击招募按钮刷新招募队伍池, which does paid or free rolls, or by
 * 蛋糕的招募, a wild-map visit with locked buttons and scaled prices. Both fill the pools ten draws at
 * a time through 普通招募 and then rebuild both views. The shared flag 从野外来的 decides the price formula
 * and whether leaving hides 蛋糕按钮.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 招募兵种 : MonoBehaviour //兵营
{
    public 游戏场景 游戏场景脚本;
    public 提示弹框 提示框;
    public Transform 玩家队伍容器;
    public Transform 招募队伍容器;
    public Transform 招募队伍容器2;
    public GameObject 队伍位置;
    public GameObject 队伍兵种;
    public GameObject 待招募兵种;
    public Button 按钮1;
    public Button 按钮2;
    public Button 按钮3;
    public Button 按钮4;
    public int 状态;
    public bool 从野外来的;
    /// <summary>
    /// Weights and tiers for the bonus roll: entry n of 概率1 is the chance of tier 等级1[n], so tiers
    /// 6, 7 and 8 come with 40%, 30% and 30%.
    /// </summary>
    public float[] 概率1 = {0.4f, 0.3f, 0.3f};
    public int[] 等级1 = { 6, 7, 8 };
    public void 回首都页面()
    {
        gameObject.SetActive(false);
        游戏场景脚本.更新玩家财产(玩家.单例);
        // Only a wild-map visit hides 蛋糕按钮 on the way out.
        if(从野外来的)
        {
            游戏场景脚本.出征脚本.蛋糕按钮.SetActive(false);
        }
    }
    public void 进入招募页面()
    {
        // Resets to capital mode. 蛋糕的招募 calls this first and then sets the flag back to true, so
        // the order of those two steps matters.
        从野外来的 = false;
        gameObject.SetActive(true);
        按钮1.interactable = true;
        按钮2.interactable = true;
        按钮3.interactable = true;
        按钮4.interactable = true;
        初始化玩家队伍();
        初始化可招募队伍();
    }
    public void 蛋糕的招募(int n)
    {
        // 进入招募页面 enables the four buttons and clears 从野外来的, so it must run before the lines that
        // lock the buttons and set the flag.
        进入招募页面();
        从野外来的 = true;
        按钮1.interactable = false;
        按钮2.interactable = false;
        按钮3.interactable = false;
        按钮4.interactable = false;
        蛋糕的招募队伍(n);
    }
    void 蛋糕的招募队伍(int t)
    {
        float[] 概率数组1 = {0.4f, 0.4f, 0.15f, 0.04f, 0.01f};
        int[] 所属等级数组1 = { 1, 2, 3, 4, 5 };
        float[] 概率数组2 = {0.7f, 0.2f, 0.06f, 0.02f, 0.02f};
        int[] 所属等级数组2 = { 4, 5, 6, 7, 8 };
        状态 = 0;
        玩家.单例.待招募队伍 = new List<小兵>();
        玩家.单例.待招募队伍2 = new List<小兵>();
        // t == 0 always rolls tiers 1 to 5. Any other t goes through 招募次数: counts 0, 1, 2 and 3
        // each add one and use tiers 4 to 8, and the call that finds 4 resets it to 0 and uses 概率1
        // and 等级1.
        if(t == 0)
        {
            // Ten draws alternate between the lists, with even n going to 待招募队伍 and odd n to
            // 待招募队伍2, so each list gets at most five.
            for (int n = 0; n < 10; n++)
            {
                if(n%2==0)
                {
                    普通招募(概率数组1, 所属等级数组1, 玩家.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率数组1, 所属等级数组1, 玩家.单例.待招募队伍2);
                }
            }
        }
        else if(玩家.单例.招募次数 == 4)
        {
            玩家.单例.招募次数 = 0;
            for (int n = 0; n < 10; n++)
            {
                if(n%2==0)
                {
                    普通招募(概率1, 等级1, 玩家.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率1, 等级1, 玩家.单例.待招募队伍2);
                }
            }
        }
        else
        {
            玩家.单例.招募次数 += 1;
            for (int n = 0; n < 10; n++)
            {
                if(n%2==0)
                {
                    普通招募(概率数组2, 所属等级数组2, 玩家.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率数组2, 所属等级数组2, 玩家.单例.待招募队伍2);
                }
            }
        }
        // Rebuilds after the pools change. The rebuilt prices read 从野外来的, which is already true by
        // this point.
        初始化可招募队伍();
        初始化玩家队伍();
        游戏场景脚本.更新玩家财产(玩家.单例);
    }
    void 初始化可招募队伍()
    {
        // Counts are taken before destroying. Unity defers Destroy to the end of the frame, so
        // GetChild(i) stays valid during the loop.
        int 队伍数量 = 招募队伍容器.childCount;
        int 队伍数量2 = 招募队伍容器2.childCount;
        for (int i = 0; i < 队伍数量; i++)
        {
            Destroy(招募队伍容器.GetChild(i).gameObject);
        }
        for (int i = 0; i < 队伍数量2; i++)
        {
            Destroy(招募队伍容器2.GetChild(i).gameObject);
        }
        int 招募队伍个数 = 玩家.单例.待招募队伍.Count;
        int 招募队伍2个数 = 玩家.单例.待招募队伍2.Count;
        for (int n = 0; n < 招募队伍个数; n++)
        {
            小兵 这只小兵 = 玩家.单例.待招募队伍[n];
            int 怪物的价格 = 0;
            if(从野外来的)
            {
                // The wild price is the scaled price floored and then integer-divided by 10: 价格
                // 120 with 蛋糕卖兵倍数 1.5 gives FloorToInt(180) = 180, then 18.
                怪物的价格 = Mathf.FloorToInt(这只小兵.价格 * 玩家.单例.蛋糕卖兵倍数) / 10;
            }
            else
            {
                怪物的价格 = 这只小兵.价格;
            }
            GameObject 创建怪物 = Instantiate(待招募兵种, 招募队伍容器);
            创建怪物.transform.Find("兵种名称").GetComponent<Text>().text = 玩家.单例.待招募队伍[n].名称;
            创建怪物.transform.Find("兵种价格").GetComponent<Text>().text = 怪物的价格.ToString();
            // The listener captures this entry's 这只小兵 and price, so each button buys exactly the
            // unit it shows even after the list shifts.
            创建怪物.transform.Find("招募按钮/按钮").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if(玩家.单例.金币 >= 怪物的价格)
                {
                    bool 可以上队 = true;
                    // Scans the 50 team slots for the first one with no child. 可以上队 turns false
                    // after the first hit, so later empty slots are skipped. If all 50 are
                    // occupied, nothing is bought and no gold is spent. The container must hold at
                    // least 50 slot children, because GetChild throws otherwise.
                    for (int a = 0; a < 50; a++)
                    {
                        if(玩家队伍容器.GetChild(a).childCount == 0 & 可以上队)
                        {
                            可以上队 = false;
                            // The data slot and the view slot share index a, which keeps 玩家.单例.队伍
                            // aligned with the shown team.
                            玩家.单例.队伍[a] = new 小兵(这只小兵);
                            Instantiate(队伍兵种, 玩家队伍容器.GetChild(a)).GetComponent<Text>().text = 这只小兵.名称;
                            // List.Remove drops only the first equal entry, so a unit drawn twice
                            // stays on offer once more.
                            玩家.单例.待招募队伍.Remove(这只小兵);
                            玩家.单例.金币 -= 怪物的价格;
                            // Rebuilding the offer list replaces this entry and its button, with
                            // the bought unit gone.
                            初始化可招募队伍();
                            游戏场景脚本.更新玩家财产(玩家.单例);
                        }
                    }
                }
                else
                {
                    提示框.提示("钱不够!");
                }
            });
        }
        // The second column mirrors the first, but reads from and removes from 待招募队伍2.
        for (int n = 0; n < 招募队伍2个数; n++)
        {
            小兵 这只小兵 = 玩家.单例.待招募队伍2[n];
            int 怪物的价格 = 0;
            if(从野外来的)
            {
                怪物的价格 = Mathf.FloorToInt(这只小兵.价格 * 玩家.单例.蛋糕卖兵倍数) / 10;
            }
            else
            {
                怪物的价格 = 这只小兵.价格;
            }
            GameObject 创建怪物2 = Instantiate(待招募兵种, 招募队伍容器2);
            创建怪物2.transform.Find("兵种名称").GetComponent<Text>().text = 玩家.单例.待招募队伍2[n].名称;
            创建怪物2.transform.Find("兵种价格").GetComponent<Text>().text = 怪物的价格.ToString();
            创建怪物2.transform.Find("招募按钮/按钮").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if(玩家.单例.金币 >= 怪物的价格)
                {
                    bool 可以上队 = true;
                    for (int a = 0; a < 50; a++)
                    {
                        if(玩家队伍容器.GetChild(a).childCount == 0 & 可以上队)
                        {
                            可以上队 = false;
                            玩家.单例.队伍[a] = new 小兵(这只小兵);
                            Instantiate(队伍兵种, 玩家队伍容器.GetChild(a)).GetComponent<Text>().text = 这只小兵.名称;
                            玩家.单例.待招募队伍2.Remove(这只小兵);
                            玩家.单例.金币 -= 怪物的价格;
                            初始化可招募队伍();
                            游戏场景脚本.更新玩家财产(玩家.单例);
                        }
                    }
                }
                else
                {
                    提示框.提示("钱不够!");
                }
            });
        }
    }
    /// <summary>
    /// Rebuilds the team view with one slot per entry of 玩家.单例.队伍 and adds a name label only for
    /// non-null entries. Empty slots stay childless, which is how the buy loop finds free places.
    /// </summary>
    void 初始化玩家队伍()
    {
        int 队伍数量 = 玩家队伍容器.childCount;
        for (int i = 0; i < 队伍数量; i++)
        {
            Destroy(玩家队伍容器.GetChild(i).gameObject);
        }
        foreach (小兵 这只小兵 in 玩家.单例.队伍)
        {
            GameObject 队伍位 = Instantiate(队伍位置, 玩家队伍容器);
            if(这只小兵!=null)
            {
                Instantiate(队伍兵种, 队伍位.transform).GetComponent<Text>().text = 这只小兵.名称;
            }
        }
    }
    public void 点击招募按钮刷新招募队伍池(int t)
    {
        // Each tier table pairs a chance with a unit tier. t values 0, 1 and 2 cost 10, 100 and
        // 1000 gold, and each step moves the tier range up by one, from 1–4 up to 3–7.
        float[] 概率数组1 = {0.5f, 0.3f, 0.15f, 0.05f};
        int[] 所属等级数组1 = { 1, 2, 3, 4 };
        float[] 概率数组2 = {0.5f, 0.3f, 0.15f, 0.05f};
        int[] 所属等级数组2 = { 2, 3, 4, 5 };
        float[] 概率数组3 = {0.5f, 0.3f, 0.15f, 0.04f, 0.01f};
        int[] 所属等级数组3 = { 3, 4, 5, 6, 7 };
        float[] 概率数组4 = {0.5f, 0.3f, 0.15f, 0.04f, 0.01f};
        int[] 所属等级数组4 = { 4, 5, 6, 7, 8 };
        状态 = 0;
        // Pools are cleared only when the roll will go ahead. t above 2 is free, while t 0 to 2
        // need the matching cost in gold, so a paid roll that cannot be afforded keeps the current
        // offer.
        if(t > 2 || 玩家.单例.金币 >= (t == 0 ? 10 : t == 1 ? 100 : 1000))
        {
            玩家.单例.待招募队伍 = new List<小兵>();
            玩家.单例.待招募队伍2 = new List<小兵>();
        }
        if(t == 0)
        {
            if(玩家.单例.金币 >= 10)
            {
                玩家.单例.金币 -= 10;
                提示框.提示("金币-10!");
                for (int n = 0; n < 10; n++)
                {
                    if(n%2==0)
                    {
                        普通招募(概率数组1, 所属等级数组1, 玩家.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率数组1, 所属等级数组1, 玩家.单例.待招募队伍2);
                    }
                }
            }
        }
        else if(t == 1)
        {
            if(玩家.单例.金币 >= 100)
            {
                玩家.单例.金币 -= 100;
                提示框.提示("金币-100!");
                for (int n = 0; n < 10; n++)
                {
                    if(n%2==0)
                    {
                        普通招募(概率数组2, 所属等级数组2, 玩家.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率数组2, 所属等级数组2, 玩家.单例.待招募队伍2);
                    }
                }
            }
            else
            {
                提示框.提示("您的金币不够!");
            }
        }
        else if(t == 2)
        {
            if(玩家.单例.金币 >= 1000)
            {
                玩家.单例.金币 -= 1000;
                提示框.提示("金币-1000!");
                for (int n = 0; n < 10; n++)
                {
                    if(n%2==0)
                    {
                        普通招募(概率数组3, 所属等级数组3, 玩家.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率数组3, 所属等级数组3, 玩家.单例.待招募队伍2);
                    }
                }
            }
            else
            {
                提示框.提示("您的金币不够!");
            }
        }
        else if(玩家.单例.招募次数 == 4)
        {
            玩家.单例.招募次数 = 0;
            for (int n = 0; n < 10; n++)
            {
                if(n%2==0)
                {
                    普通招募(概率1, 等级1, 玩家.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率1, 等级1, 玩家.单例.待招募队伍2);
                }
            }
        }
        else
        {
            玩家.单例.招募次数 += 1;
            for (int n = 0; n < 10; n++)
            {
                if(n%2==0)
                {
                    普通招募(概率数组4, 所属等级数组4, 玩家.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率数组4, 所属等级数组4, 玩家.单例.待招募队伍2);
                }
            }
        }
        初始化可招募队伍();
        初始化玩家队伍();
        游戏场景脚本.更新玩家财产(玩家.单例);
    }
    /// <summary>
    /// Makes one weighted draw and appends at most one unit to list. It rolls a value in [0,1] and
    /// walks the running sum of 概率数组; the first index whose sum exceeds the roll picks tier
    /// 等级数组[n], then a random unit from that tier's list in 数据.单例. For example, weights 0.4, 0.4,
    /// 0.15, 0.04, 0.01 with a roll of 0.85 give sums 0.4, 0.8, 0.95, so tier 3 is chosen. If no
    /// sum exceeds the roll, or the tier is outside 1 to 8, nothing is added.
    /// </summary>
    public void 普通招募(float[] 概率数组, int[] 等级数组, List<小兵> list)
    {
        float 随机数 = Random.Range(0f,1f);
        float 开始数 = 0;
        int 数组长度 = 概率数组.Length;
        for (int n = 0; n < 数组长度; n++)
        {
            开始数 = 开始数 + 概率数组[n];
            if (随机数 < 开始数)
            {
                switch (等级数组[n])
                {
                    case 1:
                        // Integer Random.Range excludes the upper bound, so the index runs from 0
                        // to Count-1. Each tier list must be non-empty, or the indexer throws.
                        list.Add(数据.单例.王国单位1[Random.Range(0, 数据.单例.王国单位1.Count)]);
                        break;
                    case 2:
                        list.Add(数据.单例.王国单位2[Random.Range(0, 数据.单例.王国单位2.Count)]);
                        break;
                    case 3:
                        list.Add(数据.单例.王国单位3[Random.Range(0, 数据.单例.王国单位3.Count)]);
                        break;
                    case 4:
                        list.Add(数据.单例.王国单位4[Random.Range(0, 数据.单例.王国单位4.Count)]);
                        break;
                    case 5:
                        list.Add(数据.单例.王国单位5[Random.Range(0, 数据.单例.王国单位5.Count)]);
                        break;
                    case 6:
                        list.Add(数据.单例.王国单位6[Random.Range(0, 数据.单例.王国单位6.Count)]);
                        break;
                    case 7:
                        list.Add(数据.单例.王国单位7[Random.Range(0, 数据.单例.王国单位7.Count)]);
                        break;
                    case 8:
                        list.Add(数据.单例.王国单位8[Random.Range(0, 数据.单例.王国单位8.Count)]);
                        break;
                    default:
                        break;
                }
                // Stops at the first matching tier, so one call adds at most one unit.
                break;
            }
        }
    }
}
