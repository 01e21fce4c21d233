/*
 * Describes one skill parsed from an XML node. 名称, 等级, 魔法属性, 所需蓝量 and 技能类型 are required; the other
 * values stay 0 when their attribute is absent. The constructor leaves id at its default of 0. 小兵
 * picks skills by 魔法属性 and 等级 and stores the chosen id.
 */
using UnityEngine;
using System.Xml;

//技能
[System.Serializable]
public class 技能
{
    public int id;
    public string 名称;
    public int 等级;
    public int 魔法属性;
    public int 所需蓝量;
    public int 战斗力;
    public int 回血;

    public int 技能类型;

    public int 降低战斗力;

    //有些技能需要持续计时
    public int 持续时间;

    public int 血量;

    public 技能(XmlNode node)
    {
        名称 = node.Attributes["名称"].Value;
        等级 = int.Parse(node.Attributes["等级"].Value);
        魔法属性 = int.Parse(node.Attributes["魔法属性"].Value);
        所需蓝量 = int.Parse(node.Attributes["所需蓝量"].Value);
        技能类型 = int.Parse(node.Attributes["技能类型"].Value);
        // Optional attributes are null-checked before parsing, so a missing one leaves the field
        // at 0 instead of throwing.
        if(node.Attributes["战斗力"] != null)
        {
            战斗力 = int.Parse(node.Attributes["战斗力"].Value);
        }

        if(node.Attributes["回血"] != null)
        {
            回血 = int.Parse(node.Attributes["回血"].Value);
        }

        if(node.Attributes["降低战斗力"] != null)
        {
            降低战斗力 = int.Parse(node.Attributes["降低战斗力"].Value);
        }

        if(node.Attributes["持续时间"] != null)
        {
            持续时间 = int.Parse(node.Attributes["持续时间"].Value);
        }

        if(node.Attributes["血量"] != null)
        {
            血量 = int.Parse(node.Attributes["血量"].Value);
        }
    }
}
