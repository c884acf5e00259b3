/*
 * Shows the rate-us panel and listens to the Yes and No buttons from Start until Stop. Yes opens
 * the store page first, and either answer switches to the game-over state with true as its
 * argument.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Asks for a rating; Yes opens the store page. Both answers go on to the game-over menu.
    /// </summary>
    public class MenuStateRateUs : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelRateUs;

            public GameObject PanelRateUs { get { return panelRateUs; } }
        }

        private Settings settings;

        public MenuStateRateUs(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            settings.PanelRateUs.SetActive(true);
            MenuEvent.OnRateUsYes += Yes;
            MenuEvent.OnRateUsNo += No;
        }

        private void Yes()
        {
            Application.OpenURL(menuHandler.RateDataObj.urlAndroid);
            // Reuses No so both answers leave the same way.
            No();
        }

        private void No()
        {
            menuHandler.ChangeState(MenuStates.GameOver, true);
        }

        public override void Stop()
        {
            MenuEvent.OnRateUsYes -= Yes;
            MenuEvent.OnRateUsNo -= No;
            // Handlers are removed before the panel hides, mirroring Start.
            settings.PanelRateUs.SetActive(false);
        }
    }
}
