using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Offers to go on with the same level after a rewarded video; Close goes to the game-over
    /// menu.
    /// </summary>
    public class MenuStateReviveForVideo : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelRevive;

            public GameObject PanelRevive { get { return panelRevive; } }
        }

        private Settings settings;

        public MenuStateReviveForVideo(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            settings.PanelRevive.SetActive(true);
            MenuEvent.OnBtnRewVideoOK += VideoOK;
            MenuEvent.OnBtnRewVideoClose += Close;
        }

        private void VideoOK()
        {
            // The level goes on with its coins as they were and the score kept.
            AdsCtrl.GetInstance().ShowRewardedVideo(() => GameEvent.OnRestartLevel(false));
        }

        private void Close()
        {
            menuHandler.ChangeState(MenuStates.GameOver, true);
        }

        public override void Stop()
        {
            MenuEvent.OnBtnRewVideoOK -= VideoOK;
            MenuEvent.OnBtnRewVideoClose -= Close;
            settings.PanelRevive.SetActive(false);
        }
    }
}
