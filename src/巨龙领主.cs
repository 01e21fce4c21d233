/*
 * Runs a lord unit that adds health, mana and charge bars to the basic unit and drives its own
 * fight each frame. It attacks player units, and when its charge reaches the skill's mana cost it
 * casts once across every occupied slot. Start reads xb right away, so 更新属性 must have run before
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class 巨龙领主 : 小兵战斗

{

    public Slider 血条;

    public Slider 蓝条;

    public Slider 蓄力条;
    void Start()
    {
        血条= transform.Find("血条").GetComponent<Slider>();

        蓝条= transform.Find("蓝条").GetComponent<Slider>();

        蓄力条= transform.Find("蓄力条").GetComponent<Slider>();

        Color newColor;

        // 魔法属性 indexes a seven-colour table, so it must be 0–6.
        ColorUtility.TryParseHtmlString(new string[] {"#00f6ff","#ff0000","#54ff00","#880bd8","#ca7200","#10eec2","#03d3ff" }[xb.魔法属性], out newColor);



        transform.GetComponent<Image>().color = newColor;
        更新三条();







        
    }

    public void Update()

    {

        更新三条();

        if(!战场脚本.战斗中)

        {

            return;

        }

        普攻(战场脚本.玩家小兵容器, 战场脚本.玩家冰墙容器);

        

        // Charge grows by 蓄魔速度 per second and is shown on 蓄力条; reaching the cost fires the cast on
        // the same frame.
        if (施法魔力累计 >= 数据.单例.技能列表[xb.技能].所需蓝量)

        {

            释放技能 = true;

        }

        if (释放技能)

        {

            // Attribute 2 heals every occupied slot on its own side instead of striking every
            // occupied player slot.
            if (xb.魔法属性 != 2)

            {

            foreach(var item in 战场脚本.玩家小兵容器)

            {

                if (item.Find("队伍兵种(Clone)") != null)

                {

                        创建魔法文字(数据.单例.技能列表[xb.技能], item,战场脚本.玩家冰墙容器);

                    }

            }

            }

            else

            {

            

                foreach(var item in 战场脚本.敌人小兵容器)

            {

                if (item.Find("队伍兵种(Clone)") != null)

                {

                    创建治疗文字(item);

                }

            }

            }

            释放技能 = false;

            施法魔力累计 = 0;

            

            // Mana is spent only when a cast fires, and the battlefield's mana displays are
            // refreshed right after.
            xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;

            战场脚本.更新魔法师蓝量();

            战场脚本.更新牧师蓝量();

        }

        else

        {

            施法魔力累计 += xb.蓄魔速度*Time.deltaTime;

        }

    }
    public void 更新三条()

    {

        血条.minValue = 0;

        血条.maxValue = xb.血量上限;

        血条.value = xb.血量;

        蓝条.minValue = 0;

        蓝条.maxValue = xb.蓝量上限;

        蓝条.value = xb.蓝量;

        蓄力条.minValue = 0;

        蓄力条.maxValue = 数据.单例.技能列表[xb.技能].所需蓝量;

        蓄力条.value = 施法魔力累计;    

    }






   

}
