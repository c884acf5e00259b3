/*
 * Runs the game-over menu as a MenuState. Start shows the panel, fills it and subscribes handlers
 * to MenuEvent's static button events; Stop removes the same handlers before hiding the panel, so
 * only the open state answers the buttons. Update rewrites the score, best score and coin texts
 * and decides whether the gift and coins-for-video buttons show. The handlers restart through
 * GameEvent, switch to the gift or themes state, open the store page, toggle sound, or show a
 * rewarded video that leads to EarnCoins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    /// <summary>
    /// The game-over menu: score, best score and coins, restart, themes, like and sound, and with
    /// bonuses the gift and coins-for-video buttons when they are due.
    /// </summary>
    public class MenuStateGameOver : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelGameOver;
            [SerializeField] private Text txtScore;
            [SerializeField] private Text txtBestScore;
            [SerializeField] private Text txtCoins;
            [SerializeField] private GameObject btnGift;
            [SerializeField] private GameObject btnCoins4Video;
            [SerializeField] private int giftEvery;

            public GameObject PanelGameOver { get { return panelGameOver; } }
            public Text TxtScore { get { return txtScore; } }
            public Text TxtBestScore { get { return txtBestScore; } }
            public Text TxtCoins { get { return txtCoins; } }
            public GameObject BtnGift { get { return btnGift; } }
            public GameObject BtnCoins4Video { get { return btnCoins4Video; } }
            /// <summary>
            /// Game overs between two gifts.
            /// </summary>
            public int GiftEvery { get { return giftEvery; } }
        }

        private Settings settings;
        /// <summary>
        /// When false, the gift and video buttons stay hidden whatever the counters say.
        /// </summary>
        private bool isBonuses;

        public MenuStateGameOver(Settings settings, MenuHandler menuHandler, bool isBonuses) : base(menuHandler)
        {
            this.settings = settings;
            this.isBonuses = isBonuses;
        }

        public override void Start()
        {
            settings.PanelGameOver.SetActive(true);
            // Filled at once so the texts are right before the first frame.
            Update();

            // Each += here has a matching -= in Stop; a second Start without a Stop would run
            // every handler twice.
            MenuEvent.OnBtnRestart += Restart;
            MenuEvent.OnBtnGift += Gift;
            MenuEvent.OnBtnThemesShow += ThemesShow;
            MenuEvent.OnBtnLike += Like;
            MenuEvent.OnBtnSound += Sound;
            MenuEvent.OnBtnRewVideo4Coins += Coins4Video;
        }

        /// <summary>
        /// Follows the saved values each frame, since after a close GameController counts the
        /// game over one frame after this menu opens.
        /// </summary>
        public override void Update()
        {
            settings.TxtScore.text = string.Empty + menuHandler.LevelScore;
            settings.TxtBestScore.text = string.Empty + PrefsCenter.LvlBestScore;
            settings.TxtCoins.text = string.Empty + PrefsCenter.CoinsCount;

            // With giftEvery 3: GameOversCount 7 and GiftCount 4 differ by 3, so the button shows;
            // opening the gift sets GiftCount to 7, hiding it for three more game overs.
            settings.BtnGift.SetActive(isBonuses &&
                PrefsCenter.GameOversCount - PrefsCenter.GiftCount >= settings.GiftEvery);
            // Same rule against the rewarded-video counter and the ads data frequency, and only
            // while a rewarded video is ready.
            settings.BtnCoins4Video.SetActive(isBonuses &&
                PrefsCenter.GameOversCount - PrefsCenter.RewVideoCount >= menuHandler.AdsDataObj.coinsRewFrequency &&
                AdsCtrl.GetInstance().IsUnityAdsReady());
        }

        private void Restart()
        {
            GameEvent.OnRestartGame();
        }

        private void Gift()
        {
            menuHandler.ChangeState(MenuStates.Gift);
        }

        private void ThemesShow()
        {
            menuHandler.ChangeState(MenuStates.ThemeShow);
        }

        private void Like()
        {
            Application.OpenURL(menuHandler.RateDataObj.urlAndroid);
        }

        private void Sound()
        {
            PrefsCenter.IsSoundOn = !PrefsCenter.IsSoundOn;
            // Volume is set to 1 or 0 on the menu's audio source only.
            menuHandler.AudioSource.volume = PrefsCenter.IsSoundOn ? 1 : 0;
        }

        private void Coins4Video()
        {
            AdsCtrl.GetInstance().ShowRewardedVideo(() =>
            {
                // Recording the current game-over count restarts the frequency window for the next
                // video offer.
                PrefsCenter.RewVideoCount = PrefsCenter.GameOversCount;
                var ads = menuHandler.AdsDataObj;
                // Integer Range excludes its upper bound, hence + 1: minCoins 5 and maxCoins 10
                // give 5 to 10.
                menuHandler.ChangeState(MenuStates.EarnCoins, UnityEngine.Random.Range(ads.minCoins, ads.maxCoins + 1));
            });
        }

        public override void Stop()
        {
            MenuEvent.OnBtnRestart -= Restart;
            MenuEvent.OnBtnGift -= Gift;
            MenuEvent.OnBtnThemesShow -= ThemesShow;
            MenuEvent.OnBtnLike -= Like;
            MenuEvent.OnBtnSound -= Sound;
            MenuEvent.OnBtnRewVideo4Coins -= Coins4Video;
            settings.PanelGameOver.SetActive(false);
        }
    }
}
