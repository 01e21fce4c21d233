// Stand-in for the rewarded-video ad SDK (not the SDK): no ad network is reached. Loading a placement marks
// it loaded; showing a loaded placement plays it at once and rewards; a placement not loaded fails to play.
using System.Collections.Generic;
using AnyThinkAds.Common;

namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        public const int PERSONALIZED = 0;

        private static readonly IATSDKAPIClient client = new UnitySDKAPIClient();

        public static void initSDK(string appId, string appKey)
        {
            client.initSDK(appId, appKey);
        }
    }

    public class ATCallbackInfo
    {
    }

    public interface ATSDKInitListener
    {
    }

    public interface ATGetUserLocationListener
    {
    }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();

        private ATRewardedVideoListener listener;
        private readonly HashSet<string> loaded = new HashSet<string>();

        public void setListener(ATRewardedVideoListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// The extra settings are ignored in this stub, and the loaded callback fires at once
        /// inside this call, whereas the SDK uses the extra settings for the request and calls back
        /// later, once the network answers.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            loaded.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }

        public void showAd(string placementId)
        {
            if (!loaded.Remove(placementId))
            {
                listener?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad loaded for this placement");
                return;
            }
            ATCallbackInfo info = new ATCallbackInfo();
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            listener?.onRewardedVideoAdPlayEnd(placementId, info);
            listener?.onReward(placementId, info);
            listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}

namespace AnyThinkAds.Common
{
    public interface IATSDKAPIClient
    {
        void initSDK(string appId, string appkey);
    }
}
