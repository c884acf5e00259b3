// Stand-in for the apptutti ad network SDK (not available here); no ads are fetched.
using System;

namespace com.apptutti.ad
{
    public class SuperSDK
    {
        static SuperSDK instance;
        public static SuperSDK getInstance() => instance ??= new SuperSDK();
        public void init() => Console.WriteLine("[ads] init");
        public bool isRewardedVideoReady() => true;
        public void showInterstitial() => Console.WriteLine("[ads] interstitial shown");
        public void showRewardedVideo(Action onRewarded)
        {
            Console.WriteLine("[ads] rewarded video shown");
            onRewarded?.Invoke();
        }
    }
}
