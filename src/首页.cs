/*
 * Drives the start menu. On Start it loads the unit and skill XML into the 数据.单例 tables, shows the
 * first database tab and enables Continue only when the save file exists. New games reset 玩家.单例
 * and the PlayerPrefs keys, continuing restores the player from the binary save file, and
 * returning to the menu writes that file again. The XML load must run before 开始新游戏 and 点击数据库,
 * which read the tables it fills.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class 首页 : MonoBehaviour
{
    public GameObject 开始游戏按钮;
    public GameObject 继续游戏按钮;
    public GameObject 开始游戏提示文字页面;
    public GameObject 王都页面;
    public 游戏场景 游戏场景脚本;
    public Text 数据库文本;
    /// <summary>
    /// Each string is used as a PlayerPrefs key: new games set every key to 0, and loading a save
    /// creates any missing key with 0.
    /// </summary>
    private string[] 激活码 = { "龙女", "小泽", "蛋糕", "天宫", "烤肠", "三万", "法爷", "变仙人", "两千万啊" };
    private void Start()
    {
        Input.multiTouchEnabled = false;
        初始化首页检查是否存在存档();
        初始化游戏公共数据();
        点击数据库(0);
    }
    public void 点击去首都创建新存档()
    {
        王都页面.SetActive(true);
        开始新游戏();
        游戏场景脚本.首次进入游戏页面();
        // If the 700 gold set by 开始新游戏 has changed by the time 首次进入游戏页面 returns, the application
        // quits.
        if (玩家.单例.金币 != 700)
            退出游戏();

    }
    public void 点击继续游戏直接进入王都页面()
    {
        王都页面.SetActive(true);
        读取存档();
        游戏场景脚本.读取存档();
    }
    public void 从游戏页面返回首页()
    {
        // Saving before the check makes the Continue button interactable once the menu is back.
        进行存档();
        初始化首页检查是否存在存档();
        开始游戏提示文字页面.SetActive(false);
        王都页面.SetActive(false);
    }
    public void 初始化首页检查是否存在存档()
    {
        if (File.Exists(Path.Combine(Application.persistentDataPath, "WZEMC.txt")))
        {
            继续游戏按钮.GetComponent<Button>().interactable = true;
        }
        else
        {
            继续游戏按钮.GetComponent<Button>().interactable = false;
        }
    }
    private void 初始化游戏公共数据()
    {
        XmlNodeList lsbbz = 读取xml("XML/兵种");
        XmlNodeList lsbjn = 读取xml("XML/技能");
        数据.单例.兵种 = lsbbz;
        数据.单例.技能 = lsbjn;
        数据.单例.技能列表 = new List<技能>();
        int jnzs = lsbjn.Count;
        for (int i = 0; i < jnzs; i++)
        {
            数据.单例.技能列表.Add(new 技能(lsbjn[i]));
            // The id equals the list index, so 技能列表[id] returns that same skill.
            数据.单例.技能列表[i].id = i;
        }
        int bzzs = lsbbz.Count;
        int xbzs = 0;
        数据.单例.王国单位 = new List<小兵>();
        数据.单例.恶魔单位 = new List<小兵>();
        数据.单例.中立单位 = new List<小兵>();
        数据.单例.王国单位1 = new List<小兵>();
        数据.单例.王国单位2 = new List<小兵>();
        数据.单例.王国单位3 = new List<小兵>();
        数据.单例.王国单位4 = new List<小兵>();
        数据.单例.王国单位5 = new List<小兵>();
        数据.单例.王国单位6 = new List<小兵>();
        数据.单例.王国单位7 = new List<小兵>();
        数据.单例.王国单位8 = new List<小兵>();
        数据.单例.精英单位 = new List<小兵>();
        数据.单例.特殊单位 = new List<小兵>();
        数据.单例.boss单位 = new List<小兵>();
        for (int i = 0; i < bzzs; i++)
        {
            xbzs = lsbbz[i].ChildNodes.Count;
            for (int j = 0; j < xbzs; j++)
            {
                // The top-level node index picks the list: 0, 1 and 2 fill 王国单位, 恶魔单位 and 中立单位 and
                // pass that index to the constructor; 3 fills 特殊单位 but passes 0; 4 fills 精英单位;
                // every index from 5 up goes to boss单位.
                if (i == 0)
                {
                    数据.单例.王国单位.Add(new 小兵(i, lsbbz[i].ChildNodes[j]));
                }
                else if (i == 1)
                {
                    数据.单例.恶魔单位.Add(new 小兵(i, lsbbz[i].ChildNodes[j]));
                }
                else if (i == 2)
                {
                    数据.单例.中立单位.Add(new 小兵(i, lsbbz[i].ChildNodes[j]));
                }
                else if (i == 3)
                {
                    数据.单例.特殊单位.Add(new 小兵(0, lsbbz[i].ChildNodes[j]));
                }
                else if (i == 4)
                {
                    数据.单例.精英单位.Add(new 小兵(i, lsbbz[i].ChildNodes[j]));
                }
                else
                {
                    数据.单例.boss单位.Add(new 小兵(i, lsbbz[i].ChildNodes[j]));
                }
            }
        }
        // 王国单位 is split by 等级 into eight lists: levels 1 to 7 map directly, and any other value,
        // such as 0 or 9, falls into 王国单位8.
        foreach (var item in 数据.单例.王国单位)
        {
            if (item.等级 == 1)
            {
                数据.单例.王国单位1.Add(item);
            }
            else if (item.等级 == 2)
            {
                数据.单例.王国单位2.Add(item);
            }
            else if (item.等级 == 3)
            {
                数据.单例.王国单位3.Add(item);
            }
            else if (item.等级 == 4)
            {
                数据.单例.王国单位4.Add(item);
            }
            else if (item.等级 == 5)
            {
                数据.单例.王国单位5.Add(item);
            }
            else if (item.等级 == 6)
            {
                数据.单例.王国单位6.Add(item);
            }
            else if (item.等级 == 7)
            {
                数据.单例.王国单位7.Add(item);
            }
            else
            {
                数据.单例.王国单位8.Add(item);
            }
        }
    }
    public XmlNodeList 读取xml(string path)
    {
        // Loads a text asset from a Resources path; if the asset is missing, xmlDoc is null and
        // reading its text throws.
        TextAsset xmlDoc = Resources.Load(path) as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlDoc.text);
        return doc.SelectSingleNode("数据").ChildNodes;
    }

    public void 退出游戏()
    {
        Application.Quit();
    }
    public void 特别好用一点就行的一件加群功能()
    {
        Application.OpenURL("mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26jump_from%3Dwebapi%26k%3DGROUP_KEY_PLACEHOLDER");
    }
    public void 开始新游戏()
    {
        // The team has 50 slots; the loop at the end fills the first 10 with new 小兵 built from
        // 王国单位[0].
        玩家.单例.队伍 = new 小兵[50];
        玩家.单例.金币 = 700;
        玩家.单例.食物 = 100;
        玩家.单例.箭矢 = 0;
        玩家.单例.日期 = 0;
        玩家.单例.恶魔之心 = 0;
        玩家.单例.牧师治疗 = true;
        玩家.单例.远程射击 = true;
        玩家.单例.法师施法 = true;
        玩家.单例.所在地图 = 0;
        玩家.单例.外出天数 = 0;
        玩家.单例.所在恶魔城 = "";
        玩家.单例.行军层数 = 0;
        玩家.单例.恶魔城层数 = 0;
        玩家.单例.当前场景敌对队伍 = 0;
        玩家.单例.待招募队伍 = new List<小兵>();
        玩家.单例.待招募队伍2 = new List<小兵>();
        玩家.单例.倍速 = 1;
        玩家.单例.打败咩咩次数 = 0;
        for (int i = 0; i < 激活码.Length; i++)
        {
            PlayerPrefs.SetInt(激活码[i], 0);
        }
        for (int i = 0; i < 10; i++)
        {
            玩家.单例.队伍[i] = new 小兵(数据.单例.王国单位[0]);
        }
    }
    public void 读取存档()
    {
        for (int i = 0; i < 激活码.Length; i++)
        {
            if (!PlayerPrefs.HasKey(激活码[i]))
                PlayerPrefs.SetInt(激活码[i], 0);
        }
        // Without a save file the player keeps its current state; with one, the deserialized 存档数据
        // is passed to 读档.
        if (File.Exists(Path.Combine(Application.persistentDataPath, "WZEMC.txt")))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Path.Combine(Application.persistentDataPath, "WZEMC.txt"), FileMode.Open);
            存档数据 data = (存档数据)bf.Deserialize(file);
            玩家.单例.读档(data);
        }
    }
    public void 进行存档()
    {
        存档数据 save = new 存档数据(玩家.单例);
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing file, so each save fully replaces the last one.
        FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "WZEMC.txt"));
        bf.Serialize(file, save);
        file.Close();
    }
    public void 删除存档()
    {
        // File.Delete does nothing when the file is absent, and the re-check then disables
        // Continue.
        File.Delete(Path.Combine(Application.persistentDataPath, "WZEMC.txt"));
        初始化首页检查是否存在存档();
    }
    public void 点击数据库(int n)
    {
        数据库文本.text = "";
        // Indices 0 to 4 list units of that top-level category, labelled by attribute 1 with
        // attribute 0 skipped; any higher index lists skills, labelled by attribute 0 with
        // attribute 1 skipped. Both print the remaining attributes as name:value pairs, one entry
        // per line.
        if (n < 5)
        {
            for (int i = 0; i < 数据.单例.兵种[n].ChildNodes.Count; i++)
            {
                数据库文本.text += string.Format("{0}: ", 数据.单例.兵种[n].ChildNodes[i].Attributes[1].Value);
                for (int j = 2; j < 数据.单例.兵种[n].ChildNodes[i].Attributes.Count; j++)
                {
                    数据库文本.text += string.Format("{0}:{1} ", 数据.单例.兵种[n].ChildNodes[i].Attributes[j].Name, 数据.单例.兵种[n].ChildNodes[i].Attributes[j].Value);
                }
                数据库文本.text += "\n";
            }
        }
        else
        {
            for (int i = 0; i < 数据.单例.技能.Count; i++)
            {
                数据库文本.text += string.Format("{0}: ", 数据.单例.技能[i].Attributes[0].Value);
                for (int j = 2; j < 数据.单例.技能[i].Attributes.Count; j++)
                {
                    数据库文本.text += string.Format("{0}:{1} ", 数据.单例.技能[i].Attributes[j].Name, 数据.单例.技能[i].Attributes[j].Value);
                }
                数据库文本.text += "\n";
            }
        }
    }
}
