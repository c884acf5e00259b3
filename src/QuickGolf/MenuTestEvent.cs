/*
 * Each action starts as an empty delegate, so raising it with no subscribers does nothing instead
 * of throwing a NullReferenceException. ShowText carries the message to show and EarnCoins the
 * coin amount.
 */
using System;

namespace QuickGolf
{
    /// <summary>
    /// Static debug events that open a menu state directly; MenuHandler subscribes to them.
    /// </summary>
    public class MenuTestEvent
    {
        public static Action InGameStart                = delegate { };
        public static Action InGameTimer                = delegate { };
        public static Action GameOver                   = delegate { };
        public static Action<string> ShowText           = delegate (string message) { };
        public static Action RateUs                     = delegate { };
        public static Action Gift                       = delegate { };
        public static Action<int> EarnCoins             = delegate (int value) { };
        public static Action ThemeShow                  = delegate { };
        /// <summary>
        /// This event is named RewardedVideo, while the matching menu state is Revive4Video.
        /// </summary>
        public static Action RewardedVideo              = delegate { };
        public static Action Tutorial                   = delegate { };
    }
}
