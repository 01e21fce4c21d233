/*
 * Singleton holding the live player state that the save snapshot mirrors: resources, a team array
 * of at least 50 slots, map position and battle context. Derived values (load, capacity,
 * headcount, wages, first free slot) are computed from 食物, 箭矢 and 队伍 on each read rather than
 * stored. 读档 restores the saved fields from a 存档数据 and shares its references.
 */
using UnityEngine;
using System.Collections.Generic;

public class 玩家 : 单例模式<玩家>
{
    public 小兵[] 队伍;
    public long 金币;
    public long 食物;
    public long 箭矢;
    public int 日期;
    public long 恶魔之心;
    public int 倍速;
    public bool 牧师治疗;
    public bool 远程射击;
    public bool 法师施法;

    public int 所在地图;

    public int 外出天数;

    public string 所在恶魔城;

    /// <summary>
    /// Load counts only food and arrows: 300 food and 200 arrows give 500.
    /// </summary>
    public long 负重
    {
        get
        {
            return 食物 + 箭矢;
        }
    }

    /// <summary>
    /// Sums 负重 over non-null slots, so an empty team gives 0.
    /// </summary>
    public long 负重上限
    {
        get
        {
            long sum = 0;
            foreach (小兵 xb in 队伍)
            {
                if (xb != null)
                {
                    sum += xb.负重;
                }
            }

            return sum;
        }
    }

    public int 队伍人数
    {
        get
        {
            int ren = 0;
            foreach (小兵 xb in 队伍)
            {
                if (xb != null)
                {
                    ren++;
                }
            }

            return ren;
        }
    }

    /// <summary>
    /// Each wage is 5% of the unit's price rounded down: a price of 10000 costs 500, and a price of
    /// 19 costs 0.
    /// </summary>
    public int 队伍工资
    {
        get
        {
            int sum = 0;
            foreach (小兵 xb in 队伍)
            {
                if (xb != null)
                {
                    sum += Mathf.FloorToInt(xb.价格 * 0.05f);
                }
            }

            return sum;
        }
    }

    /// <summary>
    /// Returns the first null index among slots 0–49, or -1 when all are filled. 队伍 needs at least
    /// 50 entries, or the loop throws.
    /// </summary>
    public int 队伍空位
    {
        get
        {
            int kong = -1;
            for (int i = 0; i < 50; i++)
            {
                if (队伍[i] == null)
                {
                    kong = i;
                    break;
                }
            }

            return kong;
        }
    }

    public int 行军层数;

    public int 恶魔城层数;

    //当前场景敌人的队伍阵容，根据这个生成战斗页面的敌方单位
    public int 当前场景敌对队伍;
    //地图上和玩家遭遇的敌方野外队伍
    public 地图队伍[] 野外地图队伍;
    //恶魔城上和玩家遭遇的敌方队伍
    public 地图队伍[] 恶魔城队伍;

    public 小兵[] 与玩家对战的敌人队伍阵容;
    public 小兵 玩家点击的敌人队伍阵容中的敌人;

    public int 与玩家交战敌人类型;
    
    public 地图队伍 玩家点击野外队伍;

    public 地图队伍 玩家点击野外恶魔城;

    //待招募队伍
    public List<小兵> 待招募队伍 = new List<小兵>();
    public List<小兵> 待招募队伍2 = new List<小兵>();

    public float  蛋糕卖兵倍数;

    public 小兵 首页巨龙领主;

    public int 招募次数;
    public int 打败咩咩次数;
    public int 抽取英雄次数;

    /// <summary>
    /// Assigns the fields directly, so the player shares the snapshot's arrays and lists.
    /// 玩家点击的敌人队伍阵容中的敌人 is not restored and keeps its current value.
    /// </summary>
    public void 读档(存档数据 wj)
    {
        队伍 = wj.队伍;
        金币 = wj.金币;
        食物 = wj.食物;
        箭矢 = wj.箭矢;
        日期 = wj.日期;
        恶魔之心 = wj.恶魔之心;
        牧师治疗 = wj.牧师治疗;
        远程射击 = wj.远程射击;
        法师施法 = wj.法师施法;
        所在地图 = wj.所在地图;
        外出天数 = wj.外出天数;
        所在恶魔城 = wj.所在恶魔城;
        行军层数 = wj.行军层数;
        恶魔城层数 = wj.恶魔城层数;
        当前场景敌对队伍 = wj.当前场景敌对队伍;
        待招募队伍 = wj.待招募队伍;
        待招募队伍2 = wj.待招募队伍2;
        野外地图队伍 = wj.野外地图队伍;
        恶魔城队伍 = wj.恶魔城队伍;
        与玩家对战的敌人队伍阵容 = wj.与玩家对战的敌人队伍阵容;
        与玩家交战敌人类型 = wj.与玩家交战敌人类型;
        玩家点击野外队伍 = wj.玩家点击野外队伍;
        玩家点击野外恶魔城 = wj.玩家点击野外恶魔城;
        倍速 = wj.倍速;
        蛋糕卖兵倍数 = wj.蛋糕卖兵倍数;
        首页巨龙领主 = wj.首页巨龙领主;
        招募次数 = wj.招募次数;
        打败咩咩次数 = wj.打败咩咩次数;
        抽取英雄次数 = wj.抽取英雄次数;
    }
}
