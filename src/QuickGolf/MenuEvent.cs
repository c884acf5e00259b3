/*
 * A component whose public methods each fire one static Action, giving UI clicks a single relay
 * that menu states subscribe to and unsubscribe from. Each Action starts as an empty delegate, so
 * a click with no listener does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuEvent : MonoBehaviour
    {
        /// <summary>
        /// These are static, so handlers outlive any instance and must be removed by the
        /// subscriber, as MenuStateEarnCoins does in Stop.
        /// </summary>
        public static Action OnBtnClose                     = delegate { };
        public static Action OnBtnLike                      = delegate { };
        public static Action OnBtnGift                      = delegate { };
        public static Action OnBtnThemesShow                = delegate { };
        public static Action OnGiftOpen                     = delegate { };
        public static Action OnGetCoins                     = delegate { };
        public static Action OnBtnRestart                   = delegate { };
        public static Action OnBtnSound                     = delegate { };
        public static Action OnBackFromThemes               = delegate { };
        public static Action OnRateUsYes                    = delegate { };
        public static Action OnRateUsNo                     = delegate { };
        public static Action OnBtnRewVideoOK                = delegate { };
        public static Action OnBtnRewVideoClose             = delegate { };
        public static Action OnBtnRewVideo4Coins            = delegate { };
        /// <summary>
        /// The Text handed to BtnTheme is passed through unchanged to every subscriber.
        /// </summary>
        public static Action<Text> OnClickTheme             = delegate (Text strTheme) { };
        public static Action<string> OnThemeChange          = delegate (string themeName) { };


        public void BtnClose() { OnBtnClose.Invoke(); }
        public void BtnRestart() { OnBtnRestart.Invoke(); }
        public void BtnLike() { OnBtnLike.Invoke(); }
        public void BtnGift() { OnBtnGift.Invoke(); }
        public void GiftOpen() { OnGiftOpen.Invoke(); }
        public void BtnGetCoins() { OnGetCoins.Invoke(); }
        public void BtnSoundOn() { OnBtnSound.Invoke(); }

        /// <summary>
        /// Raises OnBtnRewVideo4Coins, not the OK or Close video events.
        /// </summary>
        public void BtnCoins4RewVideo() { OnBtnRewVideo4Coins.Invoke(); }

        public void BtnRateUsYes() { OnRateUsYes.Invoke(); }
        public void BtnRateUsNo() { OnRateUsNo.Invoke(); }


        public void BtnThemeshow() { OnBtnThemesShow.Invoke(); }
        public void BtnTheme(Text strTheme) { OnClickTheme.Invoke(strTheme); }
        public void BtnThemeBack() { OnBackFromThemes.Invoke(); }
        /// <summary>
        /// OK and Close are separate events, so the video menu state can react to each button
        /// differently.
        /// </summary>
        public void BtnRewVideoOK() { OnBtnRewVideoOK.Invoke(); }
        public void BtnRewVideoClose() { OnBtnRewVideoClose.Invoke(); }
    }
}
