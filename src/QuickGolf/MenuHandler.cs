/*
 * Owns the menu UI: it holds inspector references, exposes them and GameController data to menu
 * states, and swaps the single active MenuState. ChangeState stops the current state, asks
 * MenuStateFactory for a new one with any extra arguments, and starts it; Tick forwards each frame
 * to that state's Update. Initialize sets the sound volume, builds the theme list from the
 * children of ThemesContent, marks each theme's lock status, and then wires test events to the
 * same ChangeState calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zenject;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuHandler : IInitializable, ITickable
    {
        //=================================================================//
        #region Inject
        [Inject] private GameController gameCtrl; // Inject FieldNew
        [Inject] private ThemesController themCtrl; // Inject FieldNew
        #endregion
        //=================================================================//
        #region Settings
        [Serializable]
        public class MenuSettings
        {
            [SerializeField] private AudioSource menuAudioSrc;
            [SerializeField] private AudioClip click;
            [SerializeField, Range(0, 1)] private float volumeClick;

            [Space(5)] public GameObject panelInGame;
            [Space(5)] public GameObject panelTitle;

            public GameObject backGroundFade;
            public GameObject btnClose;

            [SerializeField] private Text txtGameState;
            public Text txtLevel;
            public RectTransform clock;
            public Image indicator;

            [SerializeField] private Text txtLevelNumb;
            [SerializeField] private Transform themesContent;
            public AudioSource MenuAudioSrc { get { return menuAudioSrc; } }
            public AudioClip Click { get { return click; } }
            public float VolumeClick { get { return volumeClick; } }
            public Text TxtLevelNumb { get { return txtLevelNumb; } }
            public Text TxtGameState { get { return txtGameState; } }
            public Transform ThemesContent { get { return themesContent; } }
        }
        #endregion
        //=================================================================//
        #region Properties
        public MenuStates State { get; private set; }
        public GameObject PanelInGame { get { return settings.panelInGame; } }
        public GameObject PanelTitle { get { return settings.panelTitle; } }
        public List<MenuTheme> MenuThemes { get { return menuThemes; } }

        public GameObject BackGroundFaded { get { return settings.backGroundFade; } }
        public GameObject BtnClose { get { return settings.btnClose; } }
        public Text TxtGameState { get { return settings.TxtGameState; } }
        public Text TxtLevelNumb { get { return settings.TxtLevelNumb; } }
        public Image Indicator { get { return settings.indicator; } }
        public RectTransform Clock { get { return settings.clock; } }
        /// <summary>
        /// Read through GameController, so it always matches the live score.
        /// </summary>
        public int LevelScore { get { return gameCtrl.LevelScore; } }

        /// <summary>
        /// InitDataObj is created in GameController.Initialize; reading these two properties before
        /// that throws a NullReferenceException.
        /// </summary>
        public AdsData AdsDataObj { get { return gameCtrl.InitDataObj.Ads; } }
        public RateData RateDataObj { get { return gameCtrl.InitDataObj.Rate; } }
        /// <summary>
        /// The shared AsyncProcessor, available for coroutines to anything holding this handler.
        /// </summary>
        public AsyncProcessor Async { get; private set; }

        public AudioSource AudioSource { get { return settings.MenuAudioSrc; } }
        public AudioClip Click { get { return settings.Click; } }
        public float VolumeClick { get { return settings.VolumeClick; } }
        #endregion
        //=================================================================//
        #region Constructor
        public MenuHandler(MenuSettings settings, MenuStateFactory stateFactory, AsyncProcessor asyncProcessor)
        {
            this.stateFactory = stateFactory;
            this.settings = settings;
            Async = asyncProcessor;
        }
        private MenuSettings settings;
        #endregion
        //=================================================================//
        #region MenuState
        private MenuState state;
        private MenuStateFactory stateFactory;
        #endregion
        //=================================================================//
        #region Themes
        private List<MenuTheme> menuThemes = new List<MenuTheme>();
        #endregion

        //=================================================================//
        public void Initialize()
        {
            // Sound is either full or muted; no in-between volume is set here.
            AudioSource.volume = PrefsCenter.IsSoundOn ? 1 : 0;
            // Shows level 1 at start; string.Empty + 1 yields "1".
            TxtLevelNumb.text = string.Empty + 1;
            // 主题
            foreach (Transform _theme in settings.ThemesContent)
            {
                // One MenuTheme per direct child of ThemesContent, in hierarchy order; that order
                // decides which theme is index 0 in MenuThemesStatus.
                menuThemes.Add(new MenuTheme(_theme));
            }
            // Called after the theme list is built and before the statuses are set.
            themCtrl.InitAfterMenu();
            MenuThemesStatus();
            // 测试事件
            MenuTestEvent.InGameStart += InGameStart;
            // Each test event maps straight onto ChangeState; EarnCoins and ShowText pass their
            // value as an extra constructor argument.
            MenuTestEvent.InGameTimer += InGameTimer;
            MenuTestEvent.GameOver += GameOver;
            MenuTestEvent.ShowText += ShowText;
            MenuTestEvent.RateUs += RateUs;
            MenuTestEvent.Gift += Gift;
            MenuTestEvent.EarnCoins += EarnCoins;
            MenuTestEvent.ThemeShow += ThemeShow;
            MenuTestEvent.RewardedVideo += RewardedVideo;

            MenuTestEvent.Tutorial += Tutorial;
        }

        //=================================================================//
        #region On frame methods
        public void Tick()
        {
            if (state != null)
            {
                state.Update();
            }
        }
        #endregion
        //=================================================================//
        #region Test
        private void Tutorial()
        {
            ChangeState(MenuStates.Tutorial);
        }

        private void RewardedVideo()
        {
            ChangeState(MenuStates.Revive4Video);
        }

        private void InGameTimer()
        {
            ChangeState(MenuStates.InGameTimer);
        }

        private void ThemeShow()
        {
            ChangeState(MenuStates.ThemeShow);
        }

        private void EarnCoins(int value)
        {
            // The value becomes the coinsEarned constructor argument of MenuStateEarnCoins.
            ChangeState(MenuStates.EarnCoins, value);
        }

        private void GameOver()
        {
            ChangeState(MenuStates.GameOver);
        }

        private void InGameStart()
        {
            ChangeState(MenuStates.InGameStart);
        }

        private void ShowText(string message)
        {
            ChangeState(MenuStates.ShowText, message);
        }

        private void Gift()
        {
            ChangeState(MenuStates.Gift);
        }

        private void RateUs()
        {
            ChangeState(MenuStates.RateUs);
        }
        #endregion
        //================================MenuState========================================//
        #region MenuThemes
        public void MenuThemesStatus()
        {
            // Index counter; only the first theme in the list gets its unlock flag forced on.
            int i = 0;
            foreach (MenuTheme menuTheme in MenuThemes)
            {
                // A PlayerPrefs key per theme, built from Constants._isUnlocked plus the
                // lower-cased name.
                string _themeIsUn = Constants._isUnlocked + menuTheme.Name.ToLower();
                if (i == 0)
                {
                    // The first theme is saved as unlocked on every call, so it never shows
                    // NeedCoins.
                    PlayerPrefsX.SetBool(_themeIsUn, true);
                }
                // The comparison ignores case. For example, with CurrentTheme "Night", themes Day,
                // Night and Sand, and only Day unlocked: Day becomes Select, Night Active and Sand
                // NeedCoins.
                if(menuTheme.Name.ToLower() == PrefsCenter.CurrentTheme.ToLower())
                {
                    menuTheme.ChangeState(MenuTheme.States.Active);
                }
                else if (menuTheme.Name.ToLower() != PrefsCenter.CurrentTheme.ToLower() &&
                    PlayerPrefsX.GetBool(_themeIsUn))
                {
                    menuTheme.ChangeState(MenuTheme.States.Select);
                }
                else
                {
                    menuTheme.ChangeState(MenuTheme.States.NeedCoins);
                }
                i++;
            }
        }
        #endregion

        //================================MenuState========================================//
        #region MenuState
        public void ChangeState(MenuStates state, params object[] constructorArgs)
        {
            // State is updated before the old state stops, so code running in Stop already sees
            // the new value.
            State = state;
            if (this.state != null)
            {
                // Stop runs before the new state is created, letting the old state hide its panel
                // and drop its event handlers first.
                this.state.Stop();
            }
            // Extra arguments go to Zenject's Instantiate, which fills matching constructor
            // parameters by type. For example, ChangeState(MenuStates.EarnCoins, 50) gives
            // MenuStateEarnCoins a coinsEarned of 50, while Settings and MenuHandler come from the
            // container.
            this.state = stateFactory.Create(state, constructorArgs);
            this.state.Start();
        }
        #endregion
    }
}
