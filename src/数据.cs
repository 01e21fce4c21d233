/*
 * Singleton holding loaded game data: raw XML node lists for unit types and skills, parsed units
 * in groups, the skill list that 小兵's XML constructor reads, and the unit and Text picked for
 * renaming on the team page.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class 数据 : 单例模式<数据>
{
    public XmlNodeList 兵种;

    public XmlNodeList 技能;

    public List<小兵> 王国单位;
    public List<小兵> 恶魔单位;
    public List<小兵> 中立单位;
    public List<小兵> 精英单位;
    public List<小兵> 特殊单位;
    public List<小兵> boss单位;

    public List<技能> 技能列表;

    public List<小兵> 王国单位1;
    public List<小兵> 王国单位2;
    public List<小兵> 王国单位3;
    public List<小兵> 王国单位4;
    public List<小兵> 王国单位5;
    public List<小兵> 王国单位6;
    public List<小兵> 王国单位7;
    public List<小兵> 王国单位8;

    public 小兵 队伍页面要改名的小兵;
    public Text 队伍页面要改名的小兵文字;
}
