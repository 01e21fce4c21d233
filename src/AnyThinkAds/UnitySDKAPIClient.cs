/*
 * Fulfils the IATSDKAPIClient contract with stubs: every init, setter and GDPR call returns
 * without doing anything, and the two queries answer with fixed values, so code written against
 * the interface runs with no ad SDK behind it.
 */
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.Common;

namespace AnyThinkAds
{
    /**
     * Because of the unity c# api, you must implements this in your project
     */
    class UnitySDKAPIClient : IATSDKAPIClient
    {
            public void initSDK(string appId, string appkey)
            {
                
            }

            /// <summary>
            /// The listener is never invoked, so no init success or failure callback arrives
            /// through this client.
            /// </summary>
            public void initSDK(string appId, string appkey, ATSDKInitListener listener)
            {
        
            }

            /// <summary>
            /// The listener is never called here either, so callers waiting on a location result
            /// get nothing.
            /// </summary>
            public void getUserLocation(ATGetUserLocationListener listener)
            {
        
            }

            public void setGDPRLevel(int level)
            {
        
            }

            public void showGDPRAuth()
            {
        
            }

    public void addNetworkGDPRInfo(int networkType, string mapJson)
    {
    }

    public void setChannel(string channel)
            {
        
            }

            public void setSubChannel(string subchannel)
            {
        
            }

            public void initCustomMap(string cutomMap)
            {
        
            }

            public void setCustomDataForPlacementID(string customData, string placementID)
            {
        
            }

            public void setLogDebug(bool isDebug)
            {
        
            }

            /// <summary>
            /// This is a constant answer regardless of any earlier setGDPRLevel call, since that
            /// setter stores nothing.
            /// </summary>
            public int getGDPRLevel()
            {
            return ATSDKAPI.PERSONALIZED;
        }

        public bool isEUTraffic()
            {
                return false;
            }

            public void deniedUploadDeviceInfo(string deniedInfo)
            {
        
            }

    }
}
