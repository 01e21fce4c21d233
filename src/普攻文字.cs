/*
 * Drives a floating attack label. 更新属性 sets the text and attack value and starts the motion, and
 * Update slides the label toward its parent's anchor at 300 units per second. On arrival it hits
 * the sibling unit or ice wall, found by clone name, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class 普攻文字 : MonoBehaviour
{

    public string 名称;
    public int 战斗力;
    public bool 移动;

    public void 更新属性(string str, int zdl)
    {
        名称 = str;
        战斗力 = zdl;

        移动 = true;

        transform.GetComponent<Text>().text = 名称;
    }
    // Update is called once per frame
    void Update()
    {
        if (移动)
        {
            // The exact comparison is reached because MoveTowards lands exactly on the target once
            // it is within one step.
            if (transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300f * Time.deltaTime);
            }
            else
            {
                // Both checks run, so a parent holding both a unit and an ice wall damages both;
                // with neither, the label simply disappears.
                if (transform.parent.Find("队伍兵种(Clone)"))
                {
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().计算是否受伤(战斗力, true);
                }

                if (transform.parent.Find("冰墙(Clone)"))
                {
                    transform.parent.Find("冰墙(Clone)").GetComponent<冰墙>().扣血();
                }

                Destroy(gameObject);
            }

        }

    }
}
