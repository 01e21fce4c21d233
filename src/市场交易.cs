/*
 * Runs the market panel, where the player buys or sells food and arrows for gold. 点开市场 sets the
 * market kind and rewires the buttons. A buy or sell button records the mode and the goods, then
 * 购买和出售商品 opens the detail page and sets the slider's range. Moving the slider fills the quantity
 * and gold fields, which 确认购买或出售商品 then applies to 玩家.单例. The calls must come in that order,
 * because all of them share the same private fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class 市场交易 : MonoBehaviour
{
    public GameObject 交易详情页面;
    public 游戏场景 游戏场景脚本;
    public Button 买粮食按钮;
    public Button 买箭矢按钮;
    public Button 卖粮食按钮;
    public Button 卖箭矢按钮;
    public Button 确定购买按钮;
    public Text 市场名称;
    public GameObject 市场提示;
    public Text 当前值文本;
    public Text 最小值文本;
    public Text 最大值文本;
    public Text 当前消耗金币文本;
    public Slider 滑动条;

    /// <summary>
    /// 0 means buy and 1 means sell. This picks both the slider's upper limit and the price
    /// formula.
    /// </summary>
    private int 购买还是出售;
    /// <summary>
    /// 0 means food and 1 means arrows.
    /// </summary>
    private int 要交易的商品;
    /// <summary>
    /// Set by the slider handler and read by the confirm step. It is reset to zero whenever the
    /// detail page opens, so confirming without moving the slider changes nothing.
    /// </summary>
    private int 消耗或者赚取的金币;
    private int 商品数量;
    /// <summary>
    /// A value of 1 (the travelling merchant) doubles the gold paid for goods the player sells.
    /// </summary>
    public int 市场类型;
    public void 点开市场(int n)//0商铺，1商人，2村庄
    {
        市场类型 = n;
        if (n == 0)
        {
            市场名称.text = "城内商铺";
            市场提示.SetActive(true);
        }
        else if (n == 1)
        {
            市场名称.text = "旅行商人";
            市场提示.SetActive(false);
        }
        else
        {
            市场名称.text = "村庄";
            市场提示.SetActive(true);
        }
        gameObject.SetActive(true);
        // Listeners are cleared before they are added, so reopening the market does not stack
        // handlers and run a trade several times per click.
        买粮食按钮.onClick.RemoveAllListeners();
        买箭矢按钮.onClick.RemoveAllListeners();
        卖粮食按钮.onClick.RemoveAllListeners();
        卖箭矢按钮.onClick.RemoveAllListeners();
        确定购买按钮.onClick.RemoveAllListeners();
        买粮食按钮.onClick.AddListener(delegate {
            确定购买按钮.transform.Find("Text").GetComponent<Text>().text = "购买";
            购买还是出售 = 0;
            要交易的商品 = 0;
            购买和出售商品();
        });
        买箭矢按钮.onClick.AddListener(delegate {
            确定购买按钮.transform.Find("Text").GetComponent<Text>().text = "购买";
            购买还是出售 = 0;
            要交易的商品 = 1;
            购买和出售商品();
        });
        卖粮食按钮.onClick.AddListener(delegate {
            确定购买按钮.transform.Find("Text").GetComponent<Text>().text = "出售";
            购买还是出售 = 1;
            要交易的商品 = 0;
            购买和出售商品();
        });
        卖箭矢按钮.onClick.AddListener(delegate {
            确定购买按钮.transform.Find("Text").GetComponent<Text>().text= "出售";
            购买还是出售 = 1;
            要交易的商品 = 1;
            购买和出售商品();
        });
        确定购买按钮.onClick.AddListener(delegate {
            确认购买或出售商品();
        });
        滑动条.onValueChanged.RemoveAllListeners();
        滑动条.onValueChanged.AddListener(滑动条值变化);
        滑动条.value = 0;
    }

    /// <summary>
    /// Buying costs 2 gold per item at every market. Selling pays 2 per item at market type 1 and 1
    /// per item elsewhere. For example, selling 7 items gives 7 gold at a village but 14 from the
    /// merchant.
    /// </summary>
    private void 滑动条值变化(float v)
    {
        当前值文本.text = v.ToString();
        if (购买还是出售 == 0)
        {
            商品数量 = (int)v;
            消耗或者赚取的金币 = (int)(v * 2);
            当前消耗金币文本.text = 消耗或者赚取的金币.ToString();
        }
        else
        {
            商品数量 = (int)v;
            if(市场类型 == 1)
            {
                消耗或者赚取的金币 = (int)(v * 2);
            }
            else
            {
                消耗或者赚取的金币 = (int)v;
            }
            当前消耗金币文本.text = 消耗或者赚取的金币.ToString();
        }
    }
    /// <summary>
    /// Clears the previous trade, then sets the slider's maximum.
    /// </summary>
    public void 购买和出售商品()
    {
        交易详情页面.SetActive(true);
        最小值文本.text = "0";
        当前值文本.text = "0";
        当前消耗金币文本.text = "0";
        滑动条.minValue = 0;
        滑动条.value = 0;
        消耗或者赚取的金币 = 0;
        商品数量 = 0;
        if (购买还是出售 == 0)
        {
            // The buy limit is the smaller of the free carrying capacity and half the gold,
            // rounded down. For example, capacity 100, load 60 and gold 51 give a=40 and b=25, so
            // the maximum is 25.
            long a = 玩家.单例.负重上限 - 玩家.单例.负重;
            long b = Mathf.FloorToInt(玩家.单例.金币 / 2);
            long c = Math.Min(a, b);
            滑动条.maxValue = c;
            最大值文本.text = 滑动条.maxValue.ToString();
        }
        else
        {
            if(要交易的商品 == 0)
            {
                // When selling, the limit is the current stock, so the slider cannot offer more
                // than the player holds.
                滑动条.maxValue = 玩家.单例.食物;
            }
            else
            {
                滑动条.maxValue = 玩家.单例.箭矢;
            }
            最大值文本.text = 滑动条.maxValue.ToString();
        }
    }
    /// <summary>
    /// Applies the stored quantity and gold without checking them again; the limits come only from
    /// the slider range. It then hides the detail page and refreshes the property display.
    /// </summary>
    public void 确认购买或出售商品()
    {
        if (购买还是出售 == 0)
        {
            if (要交易的商品 == 0)
            {
                玩家.单例.食物 += 商品数量;
                玩家.单例.金币 -= 消耗或者赚取的金币;
            }
            else
            {
                玩家.单例.箭矢 += 商品数量;
                玩家.单例.金币 -= 消耗或者赚取的金币;

            }
        }
        else
        {
            if (要交易的商品 == 0)
            {
                玩家.单例.食物 -= 商品数量;
                玩家.单例.金币 += 消耗或者赚取的金币;
            }
            else
            {
                玩家.单例.箭矢 -= 商品数量;
                玩家.单例.金币 += 消耗或者赚取的金币;
            }
        }
        交易详情页面.SetActive(false);
        游戏场景脚本.更新玩家财产(玩家.单例);
    }
}
