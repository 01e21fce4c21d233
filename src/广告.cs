/*
 * Links rewarded video ads to in-game rewards. Start initializes the SDK, registers the nested
 * listener with a reference back to this component, and preloads the five placements. Each click
 * method saves the game, records a reward kind in 看广告类型, shows an ad, and requests the next one.
 * When the SDK reports a reward, the listener's onReward reads 看广告类型 to pick the reward, then
 * saves again. The reward kind is therefore shared state that must be set before showing, and the
 * callback trusts whatever value was set last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AnyThinkAds.Api;
public class 广告 : MonoBehaviour
{
    /// <summary>
    /// Start creates a listener if none is assigned in the inspector.
    /// </summary>
    public ATCallbackListener listen; //激励视频的回调监听
    /// <summary>
    /// 0 gold, 1 recruit, 2 return to the city, 3 field shop, 4 field recruit, 5 rescue, 6 twenty
    /// days.
    /// </summary>
    public int 看广告类型;
    public 游戏场景 游戏场景脚本;
    public 招募兵种 招募脚本;
    public 提示弹框 提示脚本;
    public 市场交易 市场脚本;
    public 首页 首页;
    public string appid = "YOUR_APP_ID";
    public string appkey = "YOUR_APP_KEY";
    public string 给金币 = "YOUR_PLACEMENT_ID_1";
    public string 招募高级兵种 = "YOUR_PLACEMENT_ID_2";
    public string 野外打开商店 = "YOUR_PLACEMENT_ID_3";
    public string 野外回城 = "YOUR_PLACEMENT_ID_4";
    public string 野外招募高级兵种 = "YOUR_PLACEMENT_ID_5";
    void Start()
    {
        ATSDKAPI.initSDK(appid, appkey);
        if (listen == null)
        {
            listen = new ATCallbackListener();
        }
        // The back-reference lets onReward reach the scene, recruit, prompt and market scripts.
        listen.gg = this;
        ATRewardedVideo.Instance.setListener(listen);
        // Every placement is preloaded here so that the first show has an ad ready.
        LoadVideo(给金币);
        LoadVideo(招募高级兵种);
        LoadVideo(野外打开商店);
        LoadVideo(野外回城);
        LoadVideo(野外招募高级兵种);
    }
    public void LoadVideo(string id)
    {
        ATRewardedVideo.Instance.loadVideoAd(id, null);
    }
    /// <summary>
    /// 激励视频的委托
    /// </summary>
    public class ATCallbackListener : ATRewardedVideoListener
    {
        /// <summary>
        /// Set in Start, and it must be set before any reward callback arrives.
        /// </summary>
        public 广告 gg;
        /// <summary>
        /// 视频缓存完成
        /// </summary>
        /// <param name="placementId">广告位置</param>
        public void onRewardedVideoAdLoaded(string placementId)
        {

        }
        /// <summary>
        /// 视频加载失败
        /// </summary>
        /// <param name="placementId">广告id</param>
        /// <param name="code">错误码</param>
        /// <param name="message">信息</param>
        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {

        }
        /// <summary>
        /// 视频开始广告
        /// </summary>
        /// <param name="placementId"></param>
        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {

        }
        /// <summary>
        /// 视频完成播放
        /// </summary>
        /// <param name="placementId"></param>
        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {

        }
        /// <summary>
        /// 视频广告播放失败
        /// </summary>
        /// <param name="placementId"></param>
        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {

        }
        /// <summary>
        /// 视频广告关闭
        /// </summary>
        /// <param name="placementId"></param>
        public void onRewardedVideoAdPlayClosed(string placementId,
                                                bool isReward,
                                                ATCallbackInfo callbackInfo)
        {

        }
        /// <summary>
        /// 视频广告被点击
        /// </summary>
        /// <param name="placementId"></param>
        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {

        }
        /// <summary>
        /// 视频回调
        /// </summary>
        /// <param name="placementId"></param>
        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            // Any value other than 0 to 5 falls to the final branch, which adds 20 days away.
            if (gg.看广告类型 == 0)
            {
                玩家.单例.金币 += 10000;
                gg.游戏场景脚本.更新玩家财产(玩家.单例);
                gg.提示脚本.提示("金币+10000");
            }
            else if (gg.看广告类型 == 1)
            {
                gg.招募脚本.点击招募按钮刷新招募队伍池(3);
                gg.提示脚本.提示("一队高级职业出现在您的面前!");
            }
            else if (gg.看广告类型 == 2)
            {
                // Closes the prompt and the expedition panel, and turns any demon hearts into gold
                // before the player moves to map 0.
                gg.提示脚本.gameObject.SetActive(false);
                gg.提示脚本.出征脚本.gameObject.SetActive(false);
                if (玩家.单例.恶魔之心 > 0)
                {
                    gg.提示脚本.回王都恶魔之心兑换金币();
                }
                玩家.单例.所在地图 = 0;
                gg.游戏场景脚本.更新玩家财产(玩家.单例);
                gg.提示脚本.提示("您通过不可思议的力量回到了王城!");
            }
            else if (gg.看广告类型 == 3)
            {
                // Opens the market as type 1, so goods sold there earn the 2-per-item rate.
                gg.市场脚本.点开市场(1);
            }
            else if (gg.看广告类型 == 4)
            {
                gg.招募脚本.蛋糕的招募(1);
            }
            else if (gg.看广告类型 == 5)
            {
                // The rescue clears floor(30% of 队伍人数) random members. For example, 10 members
                // lose 3.
                int a = Mathf.FloorToInt(玩家.单例.队伍人数 * 0.3f);
                gg.提示脚本.失败弹层.SetActive(false);
                gg.提示脚本.战场脚本.gameObject.SetActive(false);
                // Each pass draws random slots from 0 to 49 until it finds a member, then clears
                // that slot. The inner loop only ends while at least one occupied slot remains.
                for (int b = 0; b < a; b++)
                {
                    int c = UnityEngine.Random.Range(0, 50);
                    while (玩家.单例.队伍[c] == null)
                    {
                        c = UnityEngine.Random.Range(0, 50);
                    }
                    玩家.单例.队伍[c] = null;
                }
                gg.提示脚本.提示("您的大部分队员被救了回来!");
                gg.游戏场景脚本.更新玩家财产(玩家.单例);
            }
            else
            {
                玩家.单例.外出天数 += 20;
            }
            // Saving after every reward keeps the granted state.
            gg.首页.进行存档();
        }
    }

    /// <summary>
    /// Saves before the ad, so progress is stored even if no reward arrives.
    /// </summary>
    public void 点击给金币()
    {
        首页.进行存档();
        看广告类型 = 0;
        ATRewardedVideo.Instance.showAd(给金币);
        // Requests a fresh ad right after showing one, so the placement is ready for the next
        // click.
        LoadVideo(给金币);
    }
    public void 点击招募高级兵()
    {
        首页.进行存档();
        看广告类型 = 1;
        ATRewardedVideo.Instance.showAd(招募高级兵种);
        LoadVideo(招募高级兵种);
    }
    public void 点击野外回城()
    {
        首页.进行存档();
        看广告类型 = 2;
        ATRewardedVideo.Instance.showAd(野外回城);
        LoadVideo(野外回城);
    }
    public void 点击野外点开商店()
    {
        首页.进行存档();
        看广告类型 = 3;
        ATRewardedVideo.Instance.showAd(野外打开商店);
        LoadVideo(野外打开商店);
    }
    public void 点击野外招募高级兵()
    {
        首页.进行存档();
        看广告类型 = 4;
        ATRewardedVideo.Instance.showAd(野外招募高级兵种);
        LoadVideo(野外招募高级兵种);
    }
    /// <summary>
    /// Uses the gold placement; only 看广告类型 = 5 makes the reward a rescue.
    /// </summary>
    public void 点击救助大部分队员()
    {
        首页.进行存档();
        看广告类型 = 5;
        ATRewardedVideo.Instance.showAd(给金币);
        LoadVideo(给金币);
    }
    /// <summary>
    /// Also uses the gold placement, with kind 6, which reaches the final branch of onReward.
    /// </summary>
    public void 过二十天()
    {
        首页.进行存档();
        看广告类型 = 6;
        ATRewardedVideo.Instance.showAd(给金币);
        LoadVideo(给金币);
    }
    
}
