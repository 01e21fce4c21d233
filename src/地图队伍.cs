/*
 * Builds an enemy group from its faction code: a mirror copies the player's team slot by slot, a
 * dragon or demon lord is one unit copied from a single source, and any other code fills a sized
 * array with random copies from a unit list in 数据.单例.
 */
using System.Collections.Generic;
using UnityEngine;

//地图上的敌方队伍，势力7龙 8恶魔 3强盗 2兽 1果园 9镜子，10 30 50 100恶魔城
[System.Serializable]
public class 地图队伍
{
    public int 势力;
    public 小兵[] 队伍;

    public 地图队伍(int 势力)
    {
        this.势力 = 势力;
        玩家 wj = 玩家.单例;
        if (势力 == 9)
        {
            //镜子：玩家队伍的复制品，站在同样的位置
            队伍 = new 小兵[wj.队伍.Length];
            for (int i = 0; i < 队伍.Length; i++)
            {
                if (wj.队伍[i] != null)
                {
                    队伍[i] = new 小兵(wj.队伍[i]);
                }
            }
        }
        else if (势力 == 7)
        {
            队伍 = new 小兵[] { new 小兵(wj.首页巨龙领主) };
        }
        else if (势力 == 8)
        {
            队伍 = new 小兵[] { new 小兵(数据.单例.boss单位[wj.打败咩咩次数]) };
        }
        else
        {
            // Faction 1 draws neutral units; every other code reaching here, castles included,
            // draws demon units.
            List<小兵> 单位 = 势力 == 1 ? 数据.单例.中立单位 : 数据.单例.恶魔单位;
            int 数量;
            if (势力 >= 10)
            {
                //恶魔城领主和它的护卫
                数量 = 势力 / 2;
            }
            else
            {
                // 1 to 5 units plus the floor in a castle, or a tenth of the days outside: day 23
                // in the field gives 3 to 7.
                数量 = Random.Range(1, 6) + (wj.所在地图 == 2 ? wj.行军层数 : wj.外出天数 / 10);
            }
            // Never more than 50 units, however many days or floors have passed.
            队伍 = new 小兵[System.Math.Min(数量, 50)];
            for (int i = 0; i < 队伍.Length; i++)
            {
                队伍[i] = new 小兵(单位[Random.Range(0, 单位.Count)]);
            }
        }
    }
}
