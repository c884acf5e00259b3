using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Singleton over the ad network: interstitials and rewarded videos.
    /// </summary>
    public class AdsCtrl
    {
        private static AdsCtrl instance;

        public static AdsCtrl GetInstance()
        {
            if (instance == null)
            {
                instance = new AdsCtrl();
            }
            return instance;
        }

        public void InitAdmob(InitData initData)
        {
            Debug.Log("AdsCtrl - InitAdmob " + initData.Ads.admobIdAndroid);
        }

        public bool IsUnityAdsReady()
        {
            return com.apptutti.ad.SuperSDK.getInstance().isRewardedVideoReady();
        }

        public void AdmobShowinterstitial()
        {
            com.apptutti.ad.SuperSDK.getInstance().showInterstitial();
        }

        /// <summary>
        /// Shows a rewarded video; onRewarded runs once it has been watched.
        /// </summary>
        public void ShowRewardedVideo(Action onRewarded)
        {
            com.apptutti.ad.SuperSDK.getInstance().showRewardedVideo(onRewarded);
        }
    }
}
