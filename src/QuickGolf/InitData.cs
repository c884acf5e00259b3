/*
 * Loads two JSON text assets from Resources when constructed and turns them into rate-prompt and
 * ads settings with Unity's JsonUtility. A missing asset is logged and leaves its property null,
 * and the later null checks log that again. RateData and AdsData only hold public fields, which
 * JsonUtility fills by matching the JSON key names.
 */
namespace QuickGolf
{
	using UnityEngine;

	public class InitData
    {
        public RateData Rate { get; private set; }
        public AdsData Ads { get; private set; }

        public InitData()
        {
            // The as-cast gives null both when nothing exists at the path and when the resource is
            // not a TextAsset, so either case takes the error branch.
            var rate = Resources.Load(Constants._pathRateData) as TextAsset;
            if (rate != null)
            {
                Rate = JsonUtility.FromJson<RateData>(rate.text);
            }
            else
            {
                Debug.LogError($"Count find file at path Resources/{Constants._pathRateData}");
            }

            var ads = Resources.Load(Constants._pathAdsData) as TextAsset;
            if (ads != null)
            {
                Ads = JsonUtility.FromJson<AdsData>(ads.text);
            }
            else
            {
                Debug.LogError($"Count find file at path Resources/{Constants._pathAdsData}");
            }

            if (Rate == null)
                Debug.LogError("Rate data is null");

            if (Ads == null)
                Debug.LogError("Ads data is null");
        }
    }

    [System.Serializable]
    public class RateData
    {
        /// <summary>
        /// A key missing from the JSON leaves its field at the default, such as false, 0 or null.
        /// </summary>
        public bool isEnabled;

        public string urlAndroid;
        public string urlIOS;

        public int showAfter;
    }

    [System.Serializable]
    public class AdsData
    {
        public bool isUnityEnabled;
        public int revivePassedLevel;
        public int reviveShowEvery;
        public int coinsRewFrequency;
        public int minCoins;
        public int maxCoins;

        public bool isAdmobEnabled;
        public string admobIdAndroid;
        public string admobIdIOS;
        public int interAdChance;
    }
}
