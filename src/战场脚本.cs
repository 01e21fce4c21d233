/*
 * Builds and runs a battle between an enemy 地图队伍 and the player's 50-slot team. 进入战场 stores the
 * enemy, resets the unit counters, and updates the mana and arrow texts. It then rebuilds the grid
 * of slots, applies the player's game speed and sets 战斗中. The unit scripts it spawns (敌人小兵, 玩家小兵,
 * 巨龙领主) get a reference to this component. While 战斗中 is set, Update checks every frame whether
 * either counter is zero. A win gives rewards by enemy faction and levels up survivors; a loss
 * shows the failure dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 战场脚本 : MonoBehaviour
{
    public 游戏场景 游戏场景脚本;
    public 提示弹框 提示框;
    public Toggle 牧师开关;
    public Toggle 远程开关;
    public Toggle 法师开关;
    public Transform 战斗队伍容器;
    public GameObject 小兵位置;
    public GameObject 小兵单位;
    public GameObject 受死字体;
    public GameObject 伤害文字;
    public List<Transform> 敌人小兵容器;
    public List<Transform> 玩家小兵容器;
    public List<Transform> 敌人冰墙容器;
    public List<Transform> 玩家冰墙容器;
    /// <summary>
    /// Raised once for each unit spawned; the battle ends when either side's count is zero.
    /// </summary>
    public int 敌人小兵数量;
    public int 玩家小兵数量;
    public 地图队伍 地图敌人;
    public Text 牧师蓝量文本;
    public Text 箭矢文本;
    public Text 魔法师蓝量文本;
    public Text 倍速文本;
    /// <summary>
    /// Gates Update and is cleared once an outcome is found, so the result is handled only once.
    /// </summary>
    public bool 战斗中;

    private void Update()
    {
        if (战斗中)
        {
            判断战争胜负();
        }
    }

    public void 镜像之战()
    {
        进入战场(new 地图队伍(9));
    }
    public void 生成巨龙战场()
    {
        // Shows the dragon lord prompt, then builds a faction 7 battle.
        提示框.生成一条巨龙领主();
        进入战场(new 地图队伍(7));
    }
    public void 进入战场(地图队伍 dd)//势力7龙 8恶魔 3强盗 2兽 1果园 9镜子
    {
        地图敌人 = dd;
        敌人小兵数量 = 0;
        玩家小兵数量 = 0;
        gameObject.SetActive(true);
        更新牧师蓝量();
        更新箭矢数量();
        更新魔法师蓝量(); 
        刷新战场状态();
        倍速文本.text = string.Format("倍速×{0}", 玩家.单例.倍速);
        Time.timeScale = 玩家.单例.倍速;
        战斗中 = true;
        // Checks at once, so a side with no units ends the battle right away.
        判断战争胜负();
    }
    /// <summary>
    /// Speed doubles on each click and returns to 1 at 8 or above; starting from 1 it cycles 1, 2,
    /// 4, 8, 1. Time.timeScale also speeds everything that uses scaled time.
    /// </summary>
    public void 点击倍速()
    {
        if(玩家.单例.倍速>=8)
        {
            玩家.单例.倍速 = 1;
            Time.timeScale = 玩家.单例.倍速;
            倍速文本.text = string.Format("倍速×{0}", 玩家.单例.倍速);
        }
        else
        {
            玩家.单例.倍速 = 玩家.单例.倍速 * 2;
            Time.timeScale = 玩家.单例.倍速;
            倍速文本.text = string.Format("倍速×{0}", 玩家.单例.倍速);
        }
    }
    /// <summary>
    /// The two checks are independent, so if both counts are zero in one call, both the victory and
    /// the failure branches run.
    /// </summary>
    public void 判断战争胜负()
    {
        if (敌人小兵数量 == 0)
        {
            // Restores normal time so the screens after the battle run at real speed.
            Time.timeScale = 1;
            战斗中 = false;
            战胜中立单位(地图敌人.势力);
        }
        if(玩家小兵数量==0)
        {
            Time.timeScale = 1;
            战斗中 = false;
            失败();
        }
    }
    /// <summary>
    /// Rewards each non-null enemy by faction. Faction 1 gives food (bonus + 5), 7 gives a dragon,
    /// 9 gives gold equal to 价格, and any other gives demon hearts (bonus + 5). For example, three
    /// faction 3 enemies with 奖励恶魔之心 2 each give 21.
    /// </summary>
    public void 战胜中立单位(int n)
    {
        string 奖励名称 = "";
        int 奖励数量 = 0;
        int zs = 0;
        foreach (小兵 a in 地图敌人.队伍)
        {
            if (a != null)
            {
                if (n == 1)
                {
                    奖励名称 = "食物";
                    奖励数量 += a.奖励粮食 + 5;
                    玩家.单例.食物 += a.奖励粮食 + 5;
                }
                else if(n == 7)
                {
                    // Quality factor from 0.1 to 1.2. It scales combat power, health, mana and
                    // mana regeneration, and is shown as a percentage in the name; 0.75 turns 2000
                    // health into 1500 and adds "75%".
                    float b = UnityEngine.Random.Range(0.1f, 1.2f);
                    int c = 玩家.单例.队伍空位;
                    // A free-slot index of -1 means the team is full, so gold is paid instead. For
                    // faction 7 the reward name stays empty and the count stays 0.
                    if (c == -1)
                    {
                        玩家.单例.金币 += 10000000;
                        提示框.提示("你的队伍没有空位，巨龙无法计入你的队伍!");
                        提示框.提示("获得金币一千万!");
                    }
                    else
                    {
                        小兵 ss = new 小兵(a);
                        ss.兵种类型 = 2;
                        ss.阵营 = 0;
                        ss.名称 = a.名称 + b.ToString("0%");
                        ss.战斗力 = Mathf.FloorToInt(a.战斗力 * b);
                        ss.血量上限 = Mathf.FloorToInt(a.血量上限 * b);
                        ss.血量 = ss.血量上限;
                        ss.蓝量上限 = Mathf.FloorToInt(a.蓝量上限 * b);
                        ss.蓝量 = ss.蓝量上限;
                        ss.蓄魔速度 = Mathf.FloorToInt(a.蓄魔速度 * b);
                        玩家.单例.队伍[c] = ss;
                        提示框.提示(string.Format("一只{0}品质的巨龙加入了你的队伍!", b.ToString("0%")));
                    }
                }
                else if (n == 9)
                {
                    奖励名称 = "金币";
                    奖励数量 += a.价格;
                    玩家.单例.金币 += a.价格;
                }
                else
                {
                    奖励名称 = "恶魔之心";
                    奖励数量 += a.奖励恶魔之心 + 5;
                    玩家.单例.恶魔之心 += a.奖励恶魔之心 + 5;
                }
            }
        }
        // Units with 0 or less health are removed and counted as losses. Survivors of a mirror
        // battle get exactly the experience they still need, and all others get 100.
        for (int i = 0; i < 50; i++)
        {
            小兵 d = 玩家.单例.队伍[i];
            if (d != null)
            {
                if (d.血量 <= 0)
                {
                    玩家.单例.队伍[i] = null;
                    zs++;
                }
                else
                {
                    if (n == 9)
                    {
                        d.升级(提示框, d.升级所需经验 - d.经验);
                    }
                    else
                    {
                        d.升级(提示框, 100);
                    }
                }
            }
        }
        游戏场景脚本.更新玩家财产(玩家.单例);
        提示框.提示("战斗胜利!");
        提示框.提示(string.Format("获得{0}：{1}", 奖励名称, 奖励数量));
        提示框.提示(string.Format("战损：{0}", zs));

        提示框.胜利弹框(地图敌人.势力);
    }
    public void 失败()
    {
        提示框.失败弹框();
    }
    /// <summary>
    /// 刷新战场状态
    /// </summary>
    private void 刷新战场状态()
    {
        // Clears the slots of the previous battle. Destroy takes effect at the end of the frame,
        // not at once.
        int h = 战斗队伍容器.childCount;
        for (int i = 0; i < h; i++)
        {
            Destroy(战斗队伍容器.GetChild(i).gameObject);
        }

        牧师开关.isOn = 玩家.单例.牧师治疗;
        牧师开关.onValueChanged.RemoveAllListeners();
        牧师开关.onValueChanged.AddListener(改变牧师攻击);
        远程开关.isOn = 玩家.单例.远程射击;
        远程开关.onValueChanged.RemoveAllListeners();
        远程开关.onValueChanged.AddListener(改变弓箭手攻击);
        法师开关.isOn = 玩家.单例.法师施法;
        法师开关.onValueChanged.RemoveAllListeners();
        法师开关.onValueChanged.AddListener(改变法师攻击);
        // The enemy grid has 5 columns, x running from -370 to 370 in steps of 185. y starts at
        // 100 and rises 50 per row, so 50 slots fill 10 rows. Slot names hold the index that
        // 生成敌人小兵 later parses.
        int diShiX = -370;
        int diShiY = 100;
        敌人小兵容器 = new List<Transform>();
        for (int i = 0; i < 50; i++)
        {
            GameObject a = Instantiate(小兵位置, 战斗队伍容器);
            a.name = i.ToString();
            敌人小兵容器.Add(a.transform);
            a.GetComponent<RectTransform>().anchoredPosition = new Vector2(diShiX, diShiY);
            diShiX += 185;
            if (diShiX > 370)
            {
                diShiX = -370;
                diShiY += 50;
            }
        }
        // The player grid mirrors the enemy grid below the centre, starting at y -50 and going
        // down 50 per row.
        int dsx = -370;
        int dsy = -50;
        玩家小兵容器 = new List<Transform>();
        for (int i = 0; i < 50; i++)
        {
            GameObject a = Instantiate(小兵位置, 战斗队伍容器);
            a.name = i.ToString();
            玩家小兵容器.Add(a.transform);
            a.GetComponent<RectTransform>().anchoredPosition = new Vector2(dsx, dsy);
            dsx += 185;
            if (dsx > 370)
            {
                dsx = -370;
                dsy -= 50;
            }
        }
        // Five wall slots per side, one per column: the enemy's at y 50 and the player's at y 0,
        // between the two grids.
        int bingqiangx = -370;
        int bingqiangy = 0;
        int bingqiangyl = 50;
        敌人冰墙容器 = new List<Transform>();
        玩家冰墙容器 = new List<Transform>();
        for(int i = 0; i < 5; i++)
        {
            GameObject aa = Instantiate(小兵位置, 战斗队伍容器);
            GameObject bb = Instantiate(小兵位置, 战斗队伍容器);
            aa.name = "敌人冰墙";
            bb.name = "玩家冰墙";
            敌人冰墙容器.Add(aa.transform);
            玩家冰墙容器.Add(bb.transform);
            aa.GetComponent<RectTransform>().anchoredPosition = new Vector2(bingqiangx, bingqiangyl);
            bb.GetComponent<RectTransform>().anchoredPosition = new Vector2(bingqiangx, bingqiangy);
            bingqiangx += 185;
        }

        摆放敌人阵容();
        摆放玩家阵容();
    }

    private void 改变法师攻击(bool arg0)
    {
        玩家.单例.法师施法 = arg0;
    }

    private void 改变弓箭手攻击(bool arg0)
    {
        玩家.单例.远程射击 = arg0;
    }

    private void 改变牧师攻击(bool arg0)
    {
        玩家.单例.牧师治疗 = arg0;
    }

    /// <summary>
    /// Each enemy entry takes a random unused slot index, which is then removed, so no two entries
    /// share a slot. Null entries still use up a slot, and the team must have at most 50 entries.
    /// </summary>
    private void 摆放敌人阵容()
    {
        List<int> lst = new List<int>();
        for (int i = 0; i < 50; i++)
        {
            lst.Add(i);
        }
        if (地图敌人.势力 != 7)
        {
            foreach (小兵 a in 地图敌人.队伍)
            {
                int dd = UnityEngine.Random.Range(0, lst.Count);
                Transform b = 敌人小兵容器[lst[dd]];
                lst.RemoveAt(dd);
                if (a != null)
                {
                    生成敌人小兵(a, b);
                }
            }
        }
        else
        {
            // A faction 7 enemy is a single dragon prefab in enemy slot 2, built from 队伍[0] and
            // counted as one unit.
            敌人小兵数量 += 1;
            GameObject a = Instantiate(Resources.Load("Prefab/龙", typeof(GameObject)) as GameObject, 敌人小兵容器[2]);
            a.name = "队伍兵种(Clone)";
            a.AddComponent<巨龙领主>();
            a.GetComponent<巨龙领主>().更新属性(1, 47, 地图敌人.队伍[0], this);//第二参数专门写47，因为敌人龙的蓝量比玩家的自动增长蓄魔速度快，无魔损，放于前排，所以无所谓站位
        }
    }
    public void 生成敌人小兵(小兵 小兵, Transform tr)
    {
        敌人小兵数量 += 1;
        GameObject a = Instantiate(小兵单位, tr);
        a.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        a.AddComponent<敌人小兵>();
        // The first argument 1 marks the enemy side, and the slot index comes from the slot's
        // name.
        a.GetComponent<敌人小兵>().更新属性(1, int.Parse(tr.name), 小兵, this);
        a.GetComponent<Text>().text = 小兵.名称;
    }
    /// <summary>
    /// Each player unit uses its team index as its slot, so the formation follows the order of 队伍.
    /// </summary>
    private void 摆放玩家阵容()
    {
        for (int i = 0; i < 50; i++)
        {
            小兵 h = 玩家.单例.队伍[i];
            Transform b = 玩家小兵容器[i];
            if (h != null)
            {
                生成玩家小兵(b, i, h);
            }
        }
    }
    public void 生成玩家小兵(Transform tr, int i, 小兵 小兵)
    {
        玩家小兵数量 += 1;
        GameObject a = Instantiate(小兵单位, tr);
        a.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        a.AddComponent<玩家小兵>();
        a.GetComponent<玩家小兵>().更新属性(0, i, 小兵, this);
        a.GetComponent<Text>().text = 小兵.名称;
        // Adds one death marker per missing health point at a random spot inside the unit's rect.
        // For example, 10 maximum health and 7 current health give 3 markers.
        int hurt = 小兵.血量上限 - 小兵.血量;
        int x = (int)a.transform.GetComponent<RectTransform>().rect.width / 2;
        int y = (int)a.transform.GetComponent<RectTransform>().rect.height / 2;
        for (int j = 0; j < hurt; j++)
        {
            Instantiate(受死字体, a.transform).GetComponent<RectTransform>().anchoredPosition = new Vector2(UnityEngine.Random.Range(-x, x), UnityEngine.Random.Range(-y, y));
        }
    }
    /// <summary>
    /// Sums mana over type 3 units for the priest toggle's label.
    /// </summary>
    public void 更新牧师蓝量()
    {
        int a = 0;
        int b = 0;
        foreach (小兵 ss in 玩家.单例.队伍)
        {
            if (ss != null)
            {
                if (ss.兵种类型 == 3)
                {
                    a += ss.蓝量;
                    b += ss.蓝量上限;
                }
            }
        }
        // Summed mana over summed maximum for type-3 units. For example, 40/80 shows "50%", and
        // none shows "0%".
        牧师蓝量文本.text = string.Format("全队蓝量({0})", (b == 0 ? 0 : (double)a / b).ToString("0%"));
    }
    /// <summary>
    /// Same ratio as for priests, for type 2 units.
    /// </summary>
    public void 更新魔法师蓝量()
    {
        int c = 0;
        int d = 0;
        foreach (小兵 f in 玩家.单例.队伍)
        {
            if (f != null)
            {
                if (f.兵种类型 == 2)
                {
                    c += f.蓝量;
                    d += f.蓝量上限;
                }
            }
        }
        魔法师蓝量文本.text = string.Format("全队蓝量({0})", (d == 0 ? 0 : (double)c / d).ToString("0%"));
    }
    /// <summary>
    /// Shows the arrows the player holds.
    /// </summary>
    public void 更新箭矢数量()
    {
        箭矢文本.text = string.Format("剩余箭矢({0})", 玩家.单例.箭矢);
    }
}
