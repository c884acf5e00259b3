/*
 * Keeps string keys in one place: two Resources load paths and the PlayerPrefs keys under which
 * saved counters, flags and the current theme are stored.
 */
namespace QuickGolf
{
    public static class Constants
    {
        // Resources paths
        public const string _pathRateData = "RateData";
        public const string _pathAdsData = "AdsData";

        // PlayerPrefs keys; _isUnlocked is followed by the lowercased theme name
        public const string _isUnlocked = "IsUnlocked_";
        /// <summary>
        /// Changing any key leaves data saved under the old one unread.
        /// </summary>
        public const string _coinsCount = "CoinsCount";
        public const string _gameOversCount = "GameOversCount";
        public const string _lvlBestScore = "LvlBestScore";
        public const string _isRateUs = "IsRateUs";
        public const string _isSoundOn = "IsSoundOn";
        public const string _isNotFirstEnter = "IsNotFirstEnter";
        public const string _isTutorialPassed = "IsTutorialPassed";
        public const string _currentTheme = "CurrentTheme";
        public const string _giftCount = "GiftCount";
        public const string _rewVideoCount = "RewVideoCount";
    }
}
