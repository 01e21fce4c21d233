/*
 * Models one unit and how it grows. A unit can be built three ways: from an XML node plus a
 * faction value, as a copy of another unit, or as one of four hero tiers rolled from the built-in
 * range tables. 升级 adds experience and, once the threshold is reached, raises the level and
 * applies one random gain chosen by 兵种类型, reporting the result through 提示弹框. The XML constructor
 * reads 数据.单例.技能列表, so skills must be loaded before units are built from XML.
 */
using UnityEngine;
using System.Xml;

[System.Serializable]
public class 小兵
{
    public int 阵营;

    public int 兵种类型; //0战士1弓箭手2法师

    public string 名称;

    public int 等级;
    /// <summary>
    /// The threshold grows linearly with level, so level 3 needs 300 experience.
    /// </summary>
    public int 升级所需经验 { get { return 等级 * 100; } }
    public int 经验;

    public int 血量;
    public int 血量上限;
    public int 战斗力;
    public int 负重;
    public int 价格;

    public string 攻击文字;

    public float 射击间隔 = 5f;

    public int 蓝量;
    public int 蓝量上限;

    /// <summary>
    /// Indexed by 魔法属性 only to build a mage's promotion message.
    /// </summary>
    private string[] 技能属性 = new string[] { "冰", "火", "光", "雷", "土", "风", "水", "龙", "无", "暗" };

    public float 蓄魔速度;
    public int 魔法属性;
    public int 奖励恶魔之心;

    public int 奖励粮食;

    public string 种族;

    public int 技能;

    public bool 领主;

    private string[] 英雄名称 = new string[] { "初级英雄", "中级英雄", "高级英雄", "顶级英雄" };
    /// <summary>
    /// Parallel tables indexed by hero tier t (0–3). Each pair gives the bounds of one Random.Range
    /// roll. Integer Random.Range excludes the upper bound, so tier 0 health falls between 1 and 9.
    /// </summary>
    private int[] 英雄价格1 = new int[] { 10000, 50000, 100000, 1000000 };
    private int[] 英雄价格2 = new int[] { 50000, 100000, 500000, 10000000 };
    private int[] 血量1 = new int[] { 1, 10, 20, 30 };
    private int[] 血量2 = new int[] { 10, 20, 30, 40 };
    private int[] 战力1 = new int[] { 25, 50, 75, 100 };
    private int[] 战力2 = new int[] { 50, 75, 100, 150 };
    private int[] 负重1 = new int[] { 10, 100, 1000, 10000 };
    private int[] 负重2 = new int[] { 100, 1000, 10000, 50000 };
    private int[] 蓝量1 = new int[] { 100, 500, 1000, 2000 };
    private int[] 蓝量2 = new int[] { 500, 1000, 2000, 5000 };

    public 小兵(int zy, XmlNode node)
    {
        阵营 = zy;
        // 类型, 名称, 等级, 血量, 战斗力, 价格 and 攻击文字 are required: if one is missing, node.Attributes
        // returns null and the .Value access throws.
        兵种类型 = int.Parse(node.Attributes["类型"].Value);
        名称 = node.Attributes["名称"].Value;
        等级 = int.Parse(node.Attributes["等级"].Value);
        血量 = int.Parse(node.Attributes["血量"].Value);
        战斗力 = int.Parse(node.Attributes["战斗力"].Value);

        价格 = int.Parse(node.Attributes["价格"].Value);

        攻击文字 = node.Attributes["攻击文字"].Value;

        血量上限 = 血量;

        // -1 means no skill and no magic attribute. These stay unless the optional 魔法属性 attribute
        // is present.
        技能 = -1;
        魔法属性 = -1;

        if (node.Attributes["负重"] != null)
        {
            负重 = int.Parse(node.Attributes["负重"].Value);
        }

        if (node.Attributes["射击间隔"] != null)
        {
            射击间隔 = float.Parse(node.Attributes["射击间隔"].Value);
        }

        if (node.Attributes["蓝量"] != null)
        {
            蓝量 = int.Parse(node.Attributes["蓝量"].Value);
            蓝量上限 = 蓝量;
        }

        if (node.Attributes["蓄魔速度"] != null)
        {
            蓄魔速度 = float.Parse(node.Attributes["蓄魔速度"].Value);
        }

        if (node.Attributes["魔法属性"] != null)
        {
            魔法属性 = int.Parse(node.Attributes["魔法属性"].Value);

            // Scans the skills in list order. Every skill with the same attribute and a level at
            // or below the unit's overwrites 技能, so the last qualifying entry wins. For example,
            // with skills of level 1 and 3 listed in that order, a level-5 unit gets the level-3
            // one.
            foreach (技能 js in 数据.单例.技能列表)
            {
                if (js.魔法属性 == 魔法属性)
                {
                    if (js.等级 <= 等级)
                    {
                        技能 = js.id;
                    }
                }

            }
        }

        if (node.Attributes["奖励恶魔之心"] != null)
        {
            奖励恶魔之心 = int.Parse(node.Attributes["奖励恶魔之心"].Value);
        }

        if (node.Attributes["奖励粮食"] != null)
        {
            奖励粮食 = int.Parse(node.Attributes["奖励粮食"].Value);
        }

        if (node.Attributes["种族"] != null)
        {
            种族 = node.Attributes["种族"].Value;
        }

        // Faction 4 marks the unit as a lord; every other faction leaves 领主 false.
        if (zy == 4)
        {
            领主 = true;
        }
    }

    /// <summary>
    /// Sets 血量上限 and 蓝量上限 to the source's current 血量 and 蓝量 rather than its caps. A damaged source
    /// therefore yields a copy whose caps are lowered to those current values. 经验 is not copied and
    /// starts at 0.
    /// </summary>
    public 小兵(小兵 xb)
    {
        阵营 = xb.阵营;
        兵种类型 = xb.兵种类型;
        名称 = xb.名称;
        等级 = xb.等级;
        血量 = xb.血量;
        血量上限 = 血量;
        战斗力 = xb.战斗力;
        负重 = xb.负重;
        价格 = xb.价格;
        攻击文字 = xb.攻击文字;
        射击间隔 = xb.射击间隔;
        蓝量 = xb.蓝量;
        蓝量上限 = 蓝量;
        蓄魔速度 = xb.蓄魔速度;
        魔法属性 = xb.魔法属性;
        奖励恶魔之心 = xb.奖励恶魔之心;
        奖励粮食 = xb.奖励粮食;
        种族 = xb.种族;
        技能 = xb.技能;
        领主 = xb.领主;
    }

    //英雄类型，由于只有四种英雄，数值较少，直接写在这里了，没有写在XML里
    //初级英雄，中级英雄，高级英雄，顶级英雄
    public 小兵(int t)
    {
        // t must be 0–3 to index the tables. Every hero starts as a level-1 warrior of faction 0
        // with race 人, no skill and no magic attribute.
        阵营 = 0;
        兵种类型 = 0;
        名称 = 英雄名称[t];
        等级 = 1;
        经验 = 0;
        血量 = Random.Range(血量1[t], 血量2[t]);
        血量上限 = 血量;
        战斗力 = Random.Range(战力1[t], 战力2[t]);
        负重 = Random.Range(负重1[t], 负重2[t]);
        价格 = Random.Range(英雄价格1[t], 英雄价格2[t]);
        攻击文字 = "攻击";
        射击间隔 = 5f;
        蓝量 = Random.Range(蓝量1[t], 蓝量2[t]);
        蓝量上限 = 蓝量;
        蓄魔速度 = 1f;
        魔法属性 = -1;
        奖励恶魔之心 = 0;
        奖励粮食 = 0;
        种族 = "人";
        技能 = -1;
        领主 = false;
    }

    /// <summary>
    /// The default gain of 100 levels a fresh level-1 unit at once. At most one level is gained per
    /// call, because 经验 is reset to 0 and any surplus is discarded.
    /// </summary>
    public void 升级(提示弹框 提示, int 获得经验 = 100)
    {
        经验 += 获得经验;

        if (经验 >= 升级所需经验)
        {
            经验 = 0;

            等级++;

            if (兵种类型 == 0)
            {

                // A warrior that reaches level 6 is re-rolled into one of the three types,
                // possibly warrior again, instead of receiving a stat gain.
                if (等级 == 6)
                {
                    int xl = Random.Range(0, 3);
                    string[] name = new string[] { "战士", "弓箭手", "法师" };
                    兵种类型 = xl;

                    if (xl == 2)
                    {
                        //法师还要选属性
                        int smsx = Random.Range(0, 8);
                        // Random.Range(0, 8) yields 0–7, which maps through sx to the attributes.
                        // Indices 7 and 8 of 技能属性 are never chosen.
                        int[] sx = new int[] { 0, 1, 2, 3, 4, 5, 6, 9 };
                        魔法属性 = sx[smsx];
                        提示.提示(名称 + "升级，并选择成为一名" + name[xl] + 技能属性[魔法属性] + "！");
                    }
                    else
                    {
                        提示.提示(名称 + "升级，并选择成为一名" + name[xl] + "！");
                    }
                }
                else
                {
                    // Each else-if draws a fresh number, so the chances chain: 35% attack, then
                    // 30% of the remaining 65% (19.5%) carry capacity, otherwise 45.5% health.
                    if (Random.Range(0, 100) < 35)
                    {
                        int zdl = 0;

                        // The attack bonus scales by level band: 1–10 below level 100, 10–50 below
                        // 500, and 50–100 from 500 on.
                        if (等级 < 100)
                        {
                            zdl = Random.Range(1, 11);

                            战斗力 += zdl;

                            提示.提示(名称 + "升级，战斗力+" + zdl + "！");
                        }
                        else if (等级 < 500)
                        {
                            zdl = Random.Range(10, 51);

                            战斗力 += zdl;

                            提示.提示(名称 + "升级，战斗力+" + zdl + "！");
                        }
                        else
                        {
                            zdl = Random.Range(50, 101);

                            战斗力 += zdl;

                            提示.提示(名称 + "升级，战斗力+" + zdl + "！");
                        }
                    }
                    else if (Random.Range(0, 100) < 30)
                    {
                        // Adds 10% rounded up, so a positive 负重 always grows: 25 becomes 28.
                        负重 += Mathf.CeilToInt(负重 / 10f);

                        提示.提示(名称 + "升级，负重加10%！");
                    }
                    else
                    {
                        血量++;
                        血量上限++;

                        提示.提示(名称 + "升级，血量上限+1！");
                    }
                }

            }
            else if (兵种类型 == 1)
            {
                // Archer chances chain the same way: 25% attack, 18.75% capacity, and about 14.06%
                // shorter interval. Any other result gives health, as does the interval case when
                // 射击间隔 is already 1 or less.
                if (Random.Range(0, 100) < 25)
                {
                    战斗力++;

                    提示.提示(名称 + "升级，战斗力+1！");
                }
                else if (Random.Range(0, 100) < 25)
                {
                    负重 += Mathf.CeilToInt(负重 / 10f);

                    提示.提示(名称 + "升级，负重加10！");
                }
                else if (Random.Range(0, 100) < 25 && 射击间隔 > 1f)
                {
                    // The float subtraction stops once the interval is at or below 1, since the
                    // branch condition fails from then on.
                    射击间隔 -= 0.1f;

                    提示.提示(名称 + "升级，射击间隔-0.1！");
                }
                else
                {
                    血量++;
                    血量上限++;

                    提示.提示(名称 + "升级，血量上限+1！");
                }
            }
            else
            {
                // Mage chances are 35% health, 19.5% 蓄魔速度, and otherwise 45.5% for +100 to both
                // current and maximum mana.
                if (Random.Range(0, 100) < 35)
                {
                    血量++;
                    血量上限++;

                    提示.提示(名称 + "升级，血量上限+1！");
                }
                else if (Random.Range(0, 100) < 30)
                {
                    蓄魔速度 += 0.1f;

                    提示.提示(名称 + "升级，蓄魔速度+0.1！");
                }
                else
                {
                    蓝量 += 100;
                    蓝量上限 += 100;

                    提示.提示(名称 + "升级，蓝量上限+100！");
                }
            }
        }
    }
}
