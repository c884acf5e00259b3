/*
 * Shows the coins-earned panel over a faded background. On the get-coins click it adds the amount
 * to the saved total and returns to the game-over menu. Start subscribes to MenuEvent.OnGetCoins,
 * and Stop unsubscribes and hides both objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public class MenuStateEarnCoins : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private Text txtEarnedCoins;
            [SerializeField] private GameObject panelCoinsEarned;

            [SerializeField] private AudioClip getCoins;
            [SerializeField, Range(0, 1)] private float volumeGetCoins;

            public Text TxtEarnedCoins { get { return txtEarnedCoins; } }
            public GameObject PanelCoinsEarned { get { return panelCoinsEarned; } }

            public AudioClip ClipGetCoins { get { return getCoins; } }
            public float VolumeGetCoins { get { return volumeGetCoins; } }
        }

        private Settings settings;
        /// <summary>
        /// Supplied as the extra ChangeState argument; it is both the amount shown and the amount
        /// added.
        /// </summary>
        private int coinsEarned;

        public MenuStateEarnCoins(Settings settings, MenuHandler menuHandler, int coinsEarned)
            : base(menuHandler)
        {
            this.settings = settings;
            this.coinsEarned = coinsEarned;
        }

        public override void Start()
        {
            menuHandler.BackGroundFaded.SetActive(true);
            settings.PanelCoinsEarned.SetActive(true);
            settings.TxtEarnedCoins.text = string.Empty + coinsEarned;

            MenuEvent.OnGetCoins += GetCoins;
        }
        private void GetCoins()
        {
            // The ChangeState call here runs this state's Stop, which removes this handler and
            // hides the panel before the sound plays.
            PrefsCenter.CoinsCount += coinsEarned;
            menuHandler.ChangeState(MenuStates.GameOver);
            menuHandler.AudioSource.PlayOneShot(settings.ClipGetCoins, settings.VolumeGetCoins);
        }

        public override void Stop()
        {
            // Without this, a later get-coins click would still run this old state's handler.
            MenuEvent.OnGetCoins -= GetCoins;
            settings.PanelCoinsEarned.SetActive(false);
            menuHandler.BackGroundFaded.SetActive(false);
        }
    }
}
