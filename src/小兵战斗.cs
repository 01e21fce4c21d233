/*
 * Drives one unit on a grid battlefield made of slot transforms whose names are numbers, five
 * columns per row, so position % 5 is the column and subtracting 5 moves one row forward. 更新属性
 * must be called first; after that, 判断是否要移动 and 移动 step the unit forward, and 普攻 or the skill
 * methods make it act. Attacks and spells are spawned as text objects cloned from the
 * battlefield's damage-text prefab and handed to a component for each kind. Hit rolls and health
 * changes are handled in 攻击文字到达目标地点开始进行命中计算和伤害判断, 计算是否受伤 and 血量变化. Timed effects (shield,
 * regeneration, power loss) are tracked by flags plus coloured outlines, and deaths update the
 * battlefield's unit counts and its victory check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 小兵战斗 : MonoBehaviour

{

    public 战场脚本 战场脚本;

    /// <summary>
    /// Side index; 判断小兵是否败退 counts side 0 as the player side.
    /// </summary>
    public int 属于阵营;

    /// <summary>
    /// Slot index on the grid; the column is 所在位置 % 5, and after each move it is re-read from the
    /// parent slot's name.
    /// </summary>
    public int 所在位置;

    public 小兵 xb;

    /// <summary>
    /// Movement state: 判断是否要移动 sets 1 after reparenting into the empty slot ahead and 2 when
    /// already in the first row (position below 5); 移动 sets 0 once the unit has settled.
    /// </summary>
    public int 状态;

    public RectTransform rt;

    public int 敌人坐标;

    public Transform 敌人;

    public bool 可攻击;

    /// <summary>
    /// Seconds accumulated since the last basic attack; 普攻 re-arms the attack once this reaches 1.
    /// </summary>
    public float 攻击间隔;

    public bool 远程射击;

    public float 射击时间计算;

    public bool 释放技能;

    public float 施法魔力累计;

#region debuff

    public bool 光盾;

    /// <summary>
    /// Hits the shield can still absorb; each landed hit in 计算是否受伤 removes one.
    /// </summary>
    public int 光盾血量;

    public Outline 光盾描边;

    public bool 持续治疗;

    public Outline 回春描边;

    public bool 减战力状态;

    /// <summary>
    /// Subtracted from this unit's power for its own attacks and for hit rolls against it while the
    /// power-loss effect lasts; 0 otherwise.
    /// </summary>
    public int 战力下降;

    /// <summary>
    /// Set once when health reaches 0, so the side count is decremented only once.
    /// </summary>
    public bool 败退;

    void Start()

    {

        战力下降 = 0;

    }

    /// <summary>
    /// Only the first shield applies; while one is active, a new cast neither refreshes the hit
    /// count nor adds a second outline.
    /// </summary>
    public void 获得光盾(技能 技能)

    {

        if(!光盾)

        {

        光盾血量 = 技能.血量;

        光盾 = true;

        Color newColor;

        ColorUtility.TryParseHtmlString("#bfb800", out newColor);

        光盾描边 = gameObject.AddComponent<Outline>();

        光盾描边.effectColor = newColor;

        光盾描边.effectDistance = new Vector2(2.0f, 2.0f);

        }

    }

    public void 失去光盾()

    {

        光盾 = false;

        // Removes only the shield's outline, leaving any regen or power-loss outline in place.
        Destroy(光盾描边);

    }

#endregion




    //移动

    public void 移动()

    {

        // Slides toward the slot's centre at 200 units per second; anchoredPosition is relative to
        // the new parent slot, so zero means arrived.
        if (rt.anchoredPosition != Vector2.zero)

        {

            rt.anchoredPosition = Vector2.MoveTowards(rt.anchoredPosition, Vector2.zero, 200.0f * Time.deltaTime);

        }

        else

        {

            //设置新位置

            所在位置= int.Parse(transform.parent.name);

            // The position now comes from the new slot's name, and the unit returns to idle so the
            // caller can decide again.
            状态=0;




        }

    }




#region 攻击

    //发动攻击

    public void 普攻(List<Transform> list,List<Transform> list2)

    {

        // Once ready, the unit stays ready; if no enemy is found, 可攻击 stays true and the timer
        // stops, so it fires on the first frame a target appears.
        if (攻击间隔 >= 1.0f)

        {

            可攻击 = true;

        }

        if (可攻击)

        {

            敌人 = 选择一个敌人(list);

            if (敌人!=null)

            {

                可攻击 = false;

                攻击间隔=0.0f;

                

                // Sent power is the unit's power minus any active power loss, e.g. 30 with a
                // 10-point loss sends 20.
                创建普攻文字(xb.攻击文字,xb.战斗力-战力下降,list2);

            }

            

        }

        else

        {

            攻击间隔 += Time.deltaTime;

        }

    }

#endregion

#region 全部

//回春
    public void 获得回春()

    {

        //防止重叠

        if (!持续治疗)

        {

            // StartCoroutine runs the coroutine up to its first yield at once, so 持续治疗 is already
            // true when this returns and a repeat call is ignored.
            StartCoroutine(协程_回春(0));

        }

       

    }

    //回春协程

     IEnumerator 协程_回春(int n)

    {

        // n counts ticks; the outline is added only on the first tick.
        if (n == 0)

        {

            Color newColor;

            ColorUtility.TryParseHtmlString("#45d306", out newColor);

            回春描边 = gameObject.AddComponent<Outline>();

            回春描边.effectColor = newColor;

            回春描边.effectDistance = new Vector2(2.0f,2.0f);

        }

        // Each tick heals 1 and restarts the coroutine one second later with n+1, so a full course
        // is ten 1-point heals over about ten seconds; then the flag and outline are cleared.
        if (n < 10)

        {

            持续治疗 = true;

            血量变化(1,1);

            yield return new WaitForSeconds(1.0f);

            StartCoroutine(协程_回春(++n));

        }

        else

        {

            持续治疗 = false;

            Destroy(回春描边);

        }

        

    }

//减战力

    public void 获得减战力状态(int n)

    {

        // A second power-loss effect while one is active is ignored; it neither stacks nor
        // extends.
        if (!减战力状态)

        {

            StartCoroutine(协程_减战力(n));

        }

    }

    /// <summary>
    /// Holds the reduction for five seconds, then resets it to 0 and removes the outline it added.
    /// The outline is kept in a local, apart from the shield and regen outlines.
    /// </summary>
    IEnumerator 协程_减战力(int n)

    {

        减战力状态 = true;

        战力下降 = n;

        Color newColor;

        ColorUtility.TryParseHtmlString("#00b7e5", out newColor);

        Outline 减战力描边 = gameObject.AddComponent<Outline>();

        减战力描边.effectColor = newColor;

        减战力描边.effectDistance = new Vector2(2.0f, 2.0f);

        yield return new WaitForSeconds(5.0f);

        减战力状态 = false;

        战力下降 = 0;

        Destroy(减战力描边);

    }

#endregion

#region 魔法
    //发动魔法

    public void 魔法(List<Transform> list,List<Transform> list2)

    {

        // The chosen slot is stored in 敌人, which 创建debuff also uses as its target.
        敌人 = 选择一个敌人(list);

        if(敌人!=null)

        {

            创建魔法文字(数据.单例.技能列表[xb.技能], 敌人,list2);

        }

        

    }

#endregion


#region 基础


    /// <summary>
    /// Caches the RectTransform used by 移动 and supplies xb and 战场脚本, which nearly every other
    /// method dereferences. The unit starts ready to attack with no skill pending.
    /// </summary>
    public void 更新属性(int 阵营, int 位置, 小兵 b,战场脚本 战场)

    {

        属于阵营 = 阵营;

        所在位置 = 位置;

        xb = b;

        战场脚本 = 战场;

        rt = transform.GetComponent<RectTransform>();

        可攻击 = true;

        远程射击 = true;

        释放技能 = false;

        射击时间计算=0;




    }

    //创建一个攻击文字
    public void 创建普攻文字(string 攻击文字, int 战斗力,List<Transform> list)

    {

        // SetParent keeps world position, so the text starts at the attacker and is then owned by
        // the target slot.
        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(敌人);
        
        int 敌人所在列;

        // Slot names are numbers, and the column is name % 5; e.g. slot 13 is column 3.
        敌人所在列= int.Parse(敌人.name) % 5;

        // If that column of the target side holds an ice wall, the text is moved under that
        // column's wall container.
        if(list[敌人所在列].Find("冰墙(Clone)")!=null)

        {

        伤害文字.transform.SetParent(list[敌人所在列]);

        }



        伤害文字.AddComponent<普攻文字>();

        伤害文字.GetComponent<普攻文字>().更新属性(攻击文字, 战斗力);




    }

    /// <summary>
    /// Uses the first empty slot (no children) and the first team member that is dead and not above
    /// the skill's level; does nothing unless both are found.
    /// </summary>
    public void 复活技能(List<Transform> list,小兵[] 队伍)

    {

        技能 技能 =数据.单例.技能列表[xb.技能];

        Transform Target=null;

        小兵 需要复活的小兵=null;

        //选择一个没有小兵的位置

        if(list.Find(x => x.childCount == 0)!=null)

        {

        Target = list.Find(x => x.childCount == 0);

        }

        for(int i = 0,length= 队伍.Length; i < length; i++)

        {

            if (队伍[i] != null && 队伍[i].血量 <= 0 && 队伍[i].等级 <= 技能.等级)

            {

                需要复活的小兵 = 队伍[i];

                break;

            }

        }

        if (Target != null && 需要复活的小兵 != null)

        {

            GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

            伤害文字.transform.SetParent(Target);

            伤害文字.AddComponent<复活文字>();

            伤害文字.GetComponent<复活文字>().更新属性(技能, 需要复活的小兵,this);

        }

    }

    /// <summary>
    /// Chooses at random among enemies whose level does not exceed the skill level. The text is
    /// parented to the victim's slot and given an empty slot from list as destination.
    /// </summary>
    public void 魅惑技能(List<Transform> list, List<Transform> 队伍)

    {

        List<Transform> 可以魅惑的小兵=new List<Transform>();

        

        技能 技能 =数据.单例.技能列表[xb.技能];

        Transform Target=null;

        Transform 被魅惑的小兵=null;

        if(list.Find(x => x.childCount == 0)!=null)

        {

        Target = list.Find(x => x.childCount == 0);

        }

        for(int i = 0,length= 队伍.Count; i < length; i++)

        {

            if (队伍[i].Find("队伍兵种(Clone)") != null && 队伍[i].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.等级 <= 技能.等级)

            {

                可以魅惑的小兵.Add(队伍[i]);

            }

        }

        if(可以魅惑的小兵.Count>0)

        {

            // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1.
            被魅惑的小兵=可以魅惑的小兵[Random.Range(0,可以魅惑的小兵.Count)];

        }

        if (Target != null && 被魅惑的小兵!=null)

        {

            GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

            伤害文字.transform.SetParent(被魅惑的小兵);

            伤害文字.AddComponent<魅惑文字>();

            伤害文字.GetComponent<魅惑文字>().更新属性(技能, this,Target);

        }

    }  

    //判断是否要移动

    public void 判断是否要移动(List<Transform> list)

    {

        //位置小于5

        if(所在位置<5)

        {

            // First-row units cannot advance.
            状态=2;

        }

        else

        {

            // Advances only when the slot one row ahead has no unit; 移动 then slides the unit into
            // it.
            if(list[所在位置-5].Find("队伍兵种(Clone)")==null)

            {

                状态=1;

                transform.SetParent(list[所在位置-5]);

            }

        }

    }




    //选择需要攻击的敌人
    public Transform 选择一个敌人(List<Transform> list)

    {

        // Only slots 0–4 (the front row) of the opposing list are considered.
        List<Transform> 可选目标 = new List<Transform>();

        int 所在列=所在位置 %5;

        if(list[所在列].Find("队伍兵种(Clone)")!=null)

        {

            可选目标.Add(list[所在列]);

        }

        // The first entry decides the result: the own column if occupied, otherwise the nearest
        // occupied column, left before right at equal distance. E.g. from column 2 with units only
        // in columns 0 and 4, ac=2 adds 0 first, so column 0 is returned.
        for (int ac = 0; ac < 5; ac++)

        {

            if (所在列-ac>=0 && list[所在列-ac].Find("队伍兵种(Clone)") != null)

            {

                可选目标.Add(list[所在列-ac]);

            }

            if(所在列+ac<5 && list[所在列+ac].Find("队伍兵种(Clone)")!=null)

            {

                可选目标.Add(list[所在列+ac]);

            }

        }

        // Returns the slot, not the unit; null when the front row is empty.
        if(可选目标.Count<=0)



        {

            return null;

        }

        else

        {

            return 可选目标[0];

        }

    }

    /// <summary>
    /// Prefers the own column, then the lowest index among slots 0–4 whose unit has no shield.
    /// </summary>
    public Transform 选择一个没有光盾的自己人(List<Transform> list)

    {

        List<Transform> 可选目标 = new List<Transform>();

        int 所在列=所在位置 %5;

        if(list[所在列].Find("队伍兵种(Clone)")!=null&&!list[所在列].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().光盾)

        {

            可选目标.Add(list[所在列]);

        }

        for (int ac = 0; ac < 5; ac++)

        {

            if (list[ac].Find("队伍兵种(Clone)") != null && !list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().光盾)

            {

                可选目标.Add(list[ac]);

            }

           

        }

        if(可选目标.Count<=0)



        {

            return null;

        }

        else

        {

            return 可选目标[0];

        }

    }



    /// <summary>
    /// Same pattern as the shield search, but it scans the whole list rather than the first five
    /// slots.
    /// </summary>
    public Transform 选择一个血量不满的自己人(List<Transform> list)

    {

        int count= list.Count;

        int 所在列=所在位置 %5;

        List<Transform> 可选目标 = new List<Transform>();

        if (list[所在列].Find("队伍兵种(Clone)") != null&&list[所在列].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量<list[所在列].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量上限)

        {

            可选目标.Add(list[所在列]);

        }

        for (int ac = 0; ac < count; ac++)

        {

            if (list[ac].Find("队伍兵种(Clone)") != null && list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量 < list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量上限)

            {

                可选目标.Add(list[ac]);

            }

        }

        if(可选目标.Count<=0)



        {

            return null;

        }

        else

        {

            return 可选目标[0];

        }

    }

    /// <summary>
    /// Has no column preference; skipping units already regenerating avoids choosing one that 获得回春
    /// would ignore.
    /// </summary>
    public Transform 选择一个需要救助的人(List<Transform> list)

    {

        int count= list.Count;

        

        List<Transform> 可选目标 = new List<Transform>();

        for (int ac = 0; ac < count; ac++)

        {

            if (list[ac].Find("队伍兵种(Clone)") != null && list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量 < list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().xb.血量上限 && !list[ac].Find("队伍兵种(Clone)").GetComponent<小兵战斗>().持续治疗)

            {

                可选目标.Add(list[ac]);

            }

        }

        if(可选目标.Count<=0)



        {

            return null;

        }

        else

        {


            return 可选目标[0];

        }

    }

    /// <summary>
    /// Returns slot indices for an area centred on the nearest occupied front-row column, where
    /// right is checked before left at equal distance. Null when the front row is empty.
    /// </summary>
    public List<int> 选择多个敌人(int n, List<Transform> list)

    {

        List<int> 可选目标 = new List<int>();

        List<int> 有人的位置 = new List<int>();

        int 所在列=所在位置 %5;

        if(list[所在列].Find("队伍兵种(Clone)")!=null)

        {

            有人的位置.Add(所在列);

        }

        for (int ac = 0; ac < 5; ac++)

        {

            if(所在列+ac<5 && list[所在列+ac].Find("队伍兵种(Clone)")!=null)

            {

                有人的位置.Add(所在列+ac);

            }

            if (所在列-ac>=0 && list[所在列-ac].Find("队伍兵种(Clone)") != null)

            {

                有人的位置.Add(所在列-ac);

            }

        }

        if(有人的位置.Count==0)

        {

            return null;

        }

        int 中心位置=有人的位置[0];

        int 半径;

        int 起始列;

        int 结束列;

        int 上端位置;




        // The radius is n/2 rounded down, so n=2 and n=3 both give 1, and n=1 gives 0 (one column,
        // front row only).
        半径=n/2;

        起始列= 中心位置- 半径;

        结束列=中心位置+ 半径;

        上端位置= 中心位置 -  半径*5;

        int 下端位置;

        下端位置=  中心位置+  半径*5;

        for(int i =起始列;i<= 结束列;i++)

        {

            if(i>=0&&i<5)

            {

                可选目标.Add(i);

            }

            // z walks the same column from row -radius to +radius; negative z is dropped and z!=i
            // skips the front slot already added. E.g. n=3, centre 2 yields 1,6,2,7,3,8.
            for(int z = 上端位置 + i - 中心位置;z <= 下端位置 + i - 中心位置; z+=5)

            {

                // 50 limits the grid to ten rows.
                if(z>=0&&z<50&&z!=i&&i>=0&&i<5)

                {

                    可选目标.Add(z);

                }

            }

        }

        return 可选目标;

     }
#endregion

    //创建一个新debuff

    public void 创建debuff()

    {

        // Targets the slot last stored in 敌人 by 普攻 or 魔法.
        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(敌人);

        伤害文字.AddComponent<诅咒文字>();

        伤害文字.GetComponent<诅咒文字>().更新属性(数据.单例.技能列表[xb.技能]);

    } 

    public void 创建治疗文字(Transform 需要治疗的人)

    {

        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(需要治疗的人);

        伤害文字.AddComponent<治疗文字>();

        伤害文字.GetComponent<治疗文字>().更新属性(数据.单例.技能列表[xb.技能]);

    }

    /// <summary>
    /// Uses the same ice-wall redirect as 创建普攻文字, based on the target's column.
    /// </summary>
    public void 创建魔法文字(技能 技能, Transform t,List<Transform> list)

    {

        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(t);

        int 敌人所在列;

        敌人所在列= int.Parse(t.name) % 5;

        if(list[敌人所在列].Find("冰墙(Clone)")!=null)

        {

        伤害文字.transform.SetParent(list[敌人所在列]);

        }

        伤害文字.AddComponent<魔法文字>();

        伤害文字.GetComponent<魔法文字>().更新属性(技能);

    }

    public void 创建光盾文字(Transform 需要光的人)

    {

        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(需要光的人);

        伤害文字.AddComponent<光盾文字>();

        伤害文字.GetComponent<光盾文字>().更新属性(数据.单例.技能列表[xb.技能]);

    }

    public void 创建持续治疗文字(Transform 需要救助的人)

    {

        GameObject 伤害文字 = Instantiate(战场脚本.伤害文字, transform.parent);

        伤害文字.transform.SetParent(需要救助的人);

        伤害文字.AddComponent<持续治疗文字>();

        伤害文字.GetComponent<持续治疗文字>().更新属性(数据.单例.技能列表[xb.技能]);

    }

    public void 释放冰墙(List<Transform> list)

    {

        Transform t = list[Random.Range(0, list.Count)];

        // Instantiate names the clone "冰墙(Clone)", the name the other methods search for to detect
        // a wall.
        GameObject l = Instantiate(Resources.Load("Prefab/冰墙", typeof(GameObject)) as GameObject, t);

        // Integer Random.Range excludes the max, so offsets are -70..69 and -20..19.
        l.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-70, 70), Random.Range(-20, 20));

        l.AddComponent<冰墙>();

        l.GetComponent<冰墙>().血量 = 数据.单例.技能列表[xb.技能].血量;

        l.GetComponent<Text>().text = 数据.单例.技能列表[xb.技能].名称;

    }

#region

    //攻击文字到达目标地点开始进行命中计算和伤害判断
    public void 攻击文字到达目标地点开始进行命中计算和伤害判断(小兵战斗 敌人脚本,int 攻击类型,int 攻击文字战斗力)

    {

        // Types below 3 are attacks that can miss; any other type takes the healing path.
        if (攻击类型 < 3)

        {

            // Hit chance is 0.15 plus 0.005 per point of power lead, or minus 0.002 per point
            // behind. E.g. +20 gives 0.25 and -50 gives 0.05; at 75 or more behind it is 0 or
            // less.
            float 战力差=攻击文字战斗力-敌人脚本.xb.战斗力;

            float 命中率;

            if(战力差>=0)

            {

                命中率=(float)(战力差*0.005+0.15);

            }

            else

            {

                命中率=(float)(战力差*0.002+0.15);

            }

            if (命中(命中率))

            {

                // Each hit removes exactly 1 health, whatever the power.
                敌人脚本.xb.血量--;

                //造成攻击效果

                int 半宽= (int)敌人脚本.transform.GetComponent<RectTransform>().rect.width / 2;

                int 半高 = (int)敌人脚本.transform.GetComponent<RectTransform>().rect.height / 2;

                GameObject g = Instantiate(战场脚本.受死字体, 敌人脚本.transform);

                g.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-半宽, 半宽), Random.Range(-半高, 半高));

                //死亡

                if (敌人脚本.xb.血量 <= 0)

                {

                    Destroy(敌人脚本.gameObject);

                    // The decrement goes to the side opposite the attacker, which is the target's
                    // side.
                    if (属于阵营 == 0)

                    {



                        战场脚本.敌人小兵数量--;

                    }

                    else

                    {

                        战场脚本.玩家小兵数量--;

                    }

                    战场脚本.判断战争胜负();

                    return;

                }

            }

        }

        else

        {//魔法

            if (敌人脚本 != null)

            {

                // Heals the smaller of the skill heal and the missing health, e.g. heal 5 with 2
                // missing restores 2.
                int 治疗量 = 数据.单例.技能列表[xb.技能].回血 > 敌人脚本.xb.血量上限 - 敌人脚本.xb.血量 ?

                敌人脚本.xb.血量上限 - 敌人脚本.xb.血量 : 数据.单例.技能列表[xb.技能].回血;

                敌人脚本.xb.血量 += 治疗量;

                // Removes one child hit marker per health point restored; lords keep theirs.
                for (int i = 0; i < 治疗量 && !敌人脚本.xb.领主 && i < 敌人脚本.transform.childCount; i++)

                {



                    Destroy(敌人脚本.transform.GetChild(i).gameObject);



                }

            }

        }



    }




    //根据受到的攻击类型和攻击的战斗力计算是否能命中
    public void 计算是否受伤(int 战斗力,bool 近战=false)

    {

        // Uses the same curve as the attack path, but this unit's power is first lowered by any
        // active power loss.
        float 战力差=战斗力-(xb.战斗力 - 战力下降);

        float 命中率;

        if(战力差>=0)

        {

            命中率=(float)(战力差*0.005+0.15);

        }

        else

        {

            命中率=(float)(战力差*0.002+0.15);

        }

        if(命中(命中率))

        {

            //小兵有光盾状态

            if(光盾)

            {

                // A shield absorbs a whole hit regardless of damage and breaks when its count
                // reaches 0.
                光盾血量--;

                if(光盾血量<=0)

                {

                    失去光盾();

                }

            }

            else

            {

                if(近战)

                {

                    // Melee damage follows the hit chance: under 0.5 deals 1, under 0.75 deals 50,
                    // under 0.95 deals 75, otherwise 100. E.g. an 80-point lead gives 0.55 and
                    // deals 50.
                    血量变化(0,命中率<0.5?1:命中率<0.75?50:命中率<0.95?75:100);

                }

                else

                {

                    血量变化(0,1);





                }

            }

        }

    }

    //扣血

    public void 血量变化(int t,int n)

    {

        // t 0 damages by n; any other t heals up to n.
        if(t==0)

        {

            xb.血量 -= n;

            //造成攻击效果

            if(!xb.领主)

            {

            // Places a marker at a random point inside the unit's rect; healing later destroys
            // these children.
            int 半宽= (int)transform.GetComponent<RectTransform>().rect.width / 2;

            int 半高 = (int)transform.GetComponent<RectTransform>().rect.height / 2;

            GameObject g = Instantiate(战场脚本.受死字体, transform);

            g.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-半宽, 半宽), Random.Range(-半高, 半高));

            }

            //判断小兵是否败退

            判断小兵是否败退();

        }

        else

        {

            // Healing is capped at the missing health.
            int 可治疗血量=xb.血量上限-xb.血量>n?n:xb.血量上限-xb.血量;

            xb.血量+=可治疗血量;

            if(!xb.领主)

            {

            for(int i =0;i<可治疗血量 && i<transform.childCount;i++)

            {



                // Destroy takes effect at the end of the frame, so GetChild(i) indices stay stable
                // in this loop.
                Destroy(transform.GetChild(i).gameObject);





            }

            }

        }

    }

    //判断小兵是否败退

    public void 判断小兵是否败退()

    {

        // The 败退 guard keeps a second call from decrementing the count or destroying the object
        // twice.
        if(xb.血量<=0 && !败退)

        {

            败退 = true;

            //减少团队数量

            if (属于阵营 == 0)

            {

                // Decrements the unit's own side, where side 0 counts as player.
                战场脚本.玩家小兵数量--;

            }

            else

            {



                战场脚本.敌人小兵数量--;

            }

            战场脚本.判断战争胜负();

            Destroy(gameObject);

        }

    }

 



    //命中计算

    public bool 命中(float f)

    {

        // The float Random.Range can return 0 or 1, so f ≥ 1 always hits and f < 0 never does.
        return Random.Range(0f, 1f) <= f;

    }

#endregion



    //立绘

     public void 展示立绘(int n)

    {

        // Only values 4 to 8 show a portrait; others do nothing.
        if(n==4)

        {

            战场脚本.StartCoroutine(立绘("Prefab/小龙女"));

        }

        if(n==5)

        {

            战场脚本.StartCoroutine(立绘("Prefab/波多"));

        }

        if(n==6)

        {

            战场脚本.StartCoroutine(立绘("Prefab/法爷"));

        }

        if(n==7)

        {

            战场脚本.StartCoroutine(立绘("Prefab/咩咩第一阶段"));

        }

        if(n==8)

        {

            战场脚本.StartCoroutine(立绘("Prefab/咩咩第二阶段"));

        }

    }

    /// <summary>
    /// Runs on 战场脚本, so the portrait is still removed after two seconds even if this unit is
    /// destroyed first.
    /// </summary>
    IEnumerator 立绘(string str)

    {

        GameObject 预制体 = Resources.Load(str, typeof(GameObject)) as GameObject;

        GameObject 立绘对象 = Instantiate(预制体, 战场脚本.transform);

        yield return new WaitForSeconds(2.0f);

        Destroy(立绘对象);

    }

#region

    //牧师群攻

    public IEnumerator 牧师群攻(List<Transform> list)

    {

        // Must be started with StartCoroutine; it sends one heal text per occupied slot, 0.2 s
        // apart.
        foreach (var item in list)

        {

            if (item.Find("队伍兵种(Clone)") != null)

            {

                创建治疗文字(item);

                yield return new WaitForSeconds(0.2f);

            }

        }

    }

    //法师群攻

    public IEnumerator 法师群攻(int len, List<Transform> list, List<int> list2, List<Transform> 敌人冰墙容器)

    {

        // list2 holds indices into list, such as those from 选择多个敌人, and len must not exceed its
        // count.
        技能 jn =数据.单例.技能列表[xb.技能];

        for (int i = 0; i < len; i++)

        {

            
            创建魔法文字(jn, list[list2[i]],敌人冰墙容器);

            yield return new WaitForSeconds(0.2f);





        }

    }

#endregion

}
