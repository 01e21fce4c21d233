/*
 * Runs an enemy-side unit each frame while the battle is on, reusing 小兵战斗's helpers with the
 * player's containers as targets and the enemy's as allies. Movement and melee follow 状态 (0
 * checks, 1 moves, 2 attacks); archers also shoot on a timer, and any unit with a skill builds
 * charge and casts. 施放技能 reports whether a cast happened, and only then is the charge reset and
 * the mana spent.
 */
using System.Collections.Generic;
using UnityEngine;

//脚本挂载在敌人小兵上：敌方的玩家小兵，不用箭矢，没有开关，总会施法
public class 敌人小兵 : 小兵战斗
{
    public void Update()
    {
        if (!战场脚本.战斗中)
            return;
        if (状态 == 0)
        {
            判断是否要移动(战场脚本.敌人小兵容器);
        }
        else if (状态 == 1)
        {
            移动();
        }
        else if (状态 == 2)
        {
            普攻(战场脚本.玩家小兵容器, 战场脚本.玩家冰墙容器);
        }
        // An archer arms once its timer reaches the interval and stays armed, timer stopped, until
        // a player unit is found; the arrow deals 战斗力 minus 战力下降.
        if (xb.兵种类型 == 1)
        {
            if (射击时间计算 >= xb.射击间隔)
            {
                远程射击 = true;
            }
            if (远程射击)
            {
                敌人 = 选择一个敌人(战场脚本.玩家小兵容器);
                if (敌人 != null)
                {
                    远程射击 = false;
                    射击时间计算 = 0;
                    创建普攻文字("箭", xb.战斗力 - 战力下降, 战场脚本.玩家冰墙容器);
                }
            }
            else
            {
                射击时间计算 += Time.deltaTime;
            }
        }
        // Mana must exceed the cost, so a cost of 10 needs 11. Charge grows by 蓄魔速度 a second until
        // it reaches the cost, then a cast is tried every frame until one goes off.
        if (xb.技能 != -1 && xb.蓝量 > 数据.单例.技能列表[xb.技能].所需蓝量)
        {
            技能 jn = 数据.单例.技能列表[xb.技能];
            if (施法魔力累计 >= jn.所需蓝量)
            {
                if (施放技能(jn))
                {
                    施法魔力累计 = 0;
                    xb.蓝量 -= jn.所需蓝量;
                }
            }
            else
            {
                施法魔力累计 += xb.蓄魔速度 * Time.deltaTime;
            }
        }
    }

    //按技能类型施放，和玩家小兵一样，只是自己人和目标对调；施放了返回true，要找目标的技能找到目标才算施放
    private bool 施放技能(技能 jn)
    {
        List<Transform> 自己人 = 战场脚本.敌人小兵容器;
        List<Transform> 目标 = 战场脚本.玩家小兵容器;
        Transform 目标位置 = null;
        // Type 0: a non-priest hits a target and always counts as cast; a priest heals only when
        // an ally with missing health exists.
        if (jn.技能类型 == 0)
        {
            //单体技能，牧师为治疗术，其余为魔法师的单体魔法
            if (xb.魔法属性 != 2)
            {
                魔法(目标, 战场脚本.玩家冰墙容器);
                return true;
            }
            目标位置 = 选择一个血量不满的自己人(自己人);
            if (目标位置 != null)
                创建治疗文字(目标位置);
        }
        else if (jn.技能类型 == 1)
        {
            if (xb.魔法属性 == 2)
            {
                StartCoroutine(牧师群攻(自己人));
                return true;
            }
            // Since 战力下降 is subtracted from 战斗力 where arrows are fired, setting it to −20 adds 20:
            // a 战斗力 of 30 hits for 50.
            if (xb.魔法属性 == 8)
            {
                展示立绘(xb.兵种类型);
                foreach (Transform 位置 in 自己人)
                {
                    if (位置.Find("队伍兵种(Clone)") != null)
                        位置.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().战力下降 = -20;
                }
                return true;
            }
            //魔法师的全体攻击技能，3、5、7级技能打3、5、7个，其余15个
            List<int> 位置列表 = 选择多个敌人(jn.等级 == 3 || jn.等级 == 5 || jn.等级 == 7 ? jn.等级 : 15, 目标);
            // With no targets the charge is kept and the cast is tried again next frame.
            if (位置列表 == null || 位置列表.Count == 0)
                return false;
            展示立绘(xb.兵种类型);
            StartCoroutine(法师群攻(位置列表.Count, 目标, 位置列表, 战场脚本.玩家冰墙容器));
            return true;
        }
        else if (jn.技能类型 == 2)
        {
            //单体减益，目前没有
        }
        else if (jn.技能类型 == 3)
        {
            //光盾，只有牧师有
            if (xb.魔法属性 == 2)
            {
                目标位置 = 选择一个没有光盾的自己人(自己人);
                if (目标位置 != null)
                    创建光盾文字(目标位置);
            }
        }
        else if (jn.技能类型 == 4)
        {
            //持续治疗，只有牧师有
            if (xb.魔法属性 == 2)
            {
                目标位置 = 选择一个需要救助的人(自己人);
                if (目标位置 != null)
                    创建持续治疗文字(目标位置);
            }
        }
        else if (jn.技能类型 == 5)
        {
            // The wall goes into the enemy side's own wall container.
            释放冰墙(战场脚本.敌人冰墙容器);
            return true;
        }
        else if (jn.技能类型 == 6)
        {
            敌人 = 选择一个敌人(目标);
            目标位置 = 敌人;
            if (敌人 != null)
                创建debuff();
        }
        else if (jn.技能类型 == 7)
        {
            // Revive draws on the roster of 战场脚本.地图敌人.
            复活技能(自己人, 战场脚本.地图敌人.队伍);
            return true;
        }
        else
        {
            // Any type above 7 is charm.
            魅惑技能(自己人, 目标);
            return true;
        }
        // Targeted types count as cast only when a target was found.
        return 目标位置 != null;
    }
}
