/*
 * Added by 队伍页面 to each member label. A click highlights the slot at 下标 among the container's
 * children, fills the detail panel from xb, and leaves the member and its label in 数据.单例 for
 * 队伍页面's rename.
 */
using UnityEngine;
using UnityEngine.UI;

//脚本挂载在队伍页面的队员上，点击打开队员详情
public class 点击队伍队员进入详情 : MonoBehaviour
{
    public int 下标;
    public GameObject 队员详情面板;
    public 小兵 xb;
    public GameObject 小兵对象;
    public 游戏场景 游戏场景脚本;
    public Transform 队伍容器;
    public Sprite 高亮;
    public Sprite 默认;

    void Start()
    {
        // The listener is added in Start, so the fields 队伍页面 sets right after AddComponent are
        // already in place.
        小兵对象.GetComponent<Button>().onClick.AddListener(点击队员);
    }

    public void 点击队员()
    {
        for (int i = 0; i < 队伍容器.childCount; i++)
        {
            // 下标 counts empty slots too, so it matches the container's child index.
            队伍容器.GetChild(i).GetComponent<Image>().sprite = i == 下标 ? 高亮 : 默认;
        }
        队员详情面板.SetActive(true);
        队员详情面板.transform.Find("队员详情/队员名称").GetComponent<Text>().text = xb.名称;
        队员详情面板.transform.Find("队员详情/队员属性").GetComponent<Text>().text = string.Format("等级：{0}\n经验：{1}/{2}\n血量：{3}/{4}\n战斗力：{5}\n蓝量：{6}/{7}\n负重：{8}\n价格：{9}",
            xb.等级, xb.经验, xb.升级所需经验, xb.血量, xb.血量上限, xb.战斗力, xb.蓝量, xb.蓝量上限, xb.负重, xb.价格);
        数据.单例.队伍页面要改名的小兵 = xb;
        数据.单例.队伍页面要改名的小兵文字 = 小兵对象.GetComponent<Text>();
    }
}
