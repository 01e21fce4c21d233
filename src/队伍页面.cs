/*
 * The team page: entering rebuilds one slot per entry of 玩家.单例.队伍 from templates, and leaving
 * saves through 首页. Each member gets a label carrying a 点击队伍队员进入详情 script and one 伤 mark per
 * missing health point. Renaming works on the member that script last stored in 数据.单例.
 */
using UnityEngine;
using UnityEngine.UI;

public class 队伍页面 : MonoBehaviour
{
    public Transform 队伍容器;
    public GameObject 队伍位置;
    public GameObject 队伍兵种;
    public GameObject 伤字;
    public GameObject 队员详情面板;
    public GameObject 改名页面;
    public InputField 改名输入框;

    public 游戏场景 游戏场景脚本;
    public 首页 首页;

    public Sprite 高亮;
    public Sprite 默认;

    public void 返回首都页面()
    {
        this.gameObject.SetActive(false);
        首页.进行存档();
    }
    public void 进入队伍页面()
    {
        this.gameObject.SetActive(true);
        初始化玩家队伍();
    }
    private void 初始化玩家队伍()
    {
        // Indexed by 魔法属性 for mages, which is checked to lie in 0–9 below.
        string[] 魔法系 = { "冰", "火", "光", "雷", "土", "风", "水", "龙", "无", "暗" };
        int childCount = 队伍容器.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Old slots are destroyed before the new ones are built.
            Destroy(队伍容器.GetChild(i).gameObject);
        }
        string 职业;
        GameObject tr1;
        int kg = 0;
        print(玩家.单例.队伍人数);
        foreach (小兵 xb in 玩家.单例.队伍)
        {
            // Every entry, empty or not, gets a slot and kg counts them all, so 下标 equals the
            // slot's child index.
            tr1 = Instantiate(队伍位置, 队伍容器);
            if (xb != null)
            {
                if (xb.兵种类型 == 1)
                {
                    职业 = "弓箭手";
                }
                else if (xb.兵种类型 == 2)
                {
                    if (xb.魔法属性 >= 0 && xb.魔法属性 <= 9)
                        职业 = string.Format("{0}系法师", 魔法系[xb.魔法属性]);
                    else
                        职业 = "未知属性";
                }
                else if (xb.兵种类型 == 3)
                {
                    职业 = "光系法师";
                }
                else
                {
                    职业 = "近战";
                }
                GameObject tr2 = Instantiate(队伍兵种, tr1.transform);
                // The script is added and filled here; its Start, which hooks up the click, runs
                // later.
                tr2.AddComponent<点击队伍队员进入详情>();
                tr2.GetComponent<点击队伍队员进入详情>().下标 = kg;
                tr2.GetComponent<点击队伍队员进入详情>().队员详情面板 = 队员详情面板;
                tr2.GetComponent<点击队伍队员进入详情>().xb = xb;
                tr2.GetComponent<点击队伍队员进入详情>().小兵对象 = tr2;
                tr2.GetComponent<点击队伍队员进入详情>().游戏场景脚本 = 游戏场景脚本;
                tr2.GetComponent<点击队伍队员进入详情>().队伍容器 = 队伍容器;
                tr2.GetComponent<点击队伍队员进入详情>().高亮 = 高亮;
                tr2.GetComponent<点击队伍队员进入详情>().默认 = 默认;
                tr2.GetComponent<Text>().text = string.Format("{0}级\n{1}\n{2}", xb.等级, xb.名称, 职业);
                // One mark per missing point: 20 of 25 health gives 5 marks, placed within x
                // −50..50 and y −16..16 since the int upper bounds are exclusive.
                int sh = xb.血量上限 - xb.血量;
                for (int j = 0; j < sh; j++)
                {
                    GameObject tr3 = Instantiate(伤字, tr2.transform);
                    tr3.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-50, 51), Random.Range(-16, 17));
                }
            }
            kg++;
        }
    }

    public void 点击修改名称按钮()
    {
        改名页面.SetActive(true);
        // Needs a member clicked first, since that click stores the member; with none stored this
        // throws.
        改名输入框.text = 数据.单例.队伍页面要改名的小兵.名称;
    }
    public void 确定改名()
    {
        // The new name goes to the data, the member's label and the open detail panel.
        数据.单例.队伍页面要改名的小兵.名称 = 改名输入框.text;
        数据.单例.队伍页面要改名的小兵文字.text = 改名输入框.text;
        队员详情面板.transform.Find("队员详情/队员名称").GetComponent<Text>().text = 改名输入框.text;
        改名页面.SetActive(false);
    }
}
