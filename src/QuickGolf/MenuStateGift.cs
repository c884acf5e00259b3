using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// A gift box; opening it gives a random number of coins to earn.
    /// </summary>
    public class MenuStateGift : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelGift;
            [SerializeField] private int minCoins;
            [SerializeField] private int maxCoins;

            public GameObject PanelGift { get { return panelGift; } }
            public int MinCoins { get { return minCoins; } }
            public int MaxCoins { get { return maxCoins; } }
        }

        private Settings settings;

        public MenuStateGift(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            settings.PanelGift.SetActive(true);
            MenuEvent.OnGiftOpen += GiftOpen;
        }

        private void GiftOpen()
        {
            // The gift counts from this game over, so the next one is due GiftEvery game overs on.
            PrefsCenter.GiftCount = PrefsCenter.GameOversCount;
            menuHandler.ChangeState(MenuStates.EarnCoins, UnityEngine.Random.Range(settings.MinCoins, settings.MaxCoins + 1));
        }

        public override void Stop()
        {
            MenuEvent.OnGiftOpen -= GiftOpen;
            settings.PanelGift.SetActive(false);
        }
    }
}
