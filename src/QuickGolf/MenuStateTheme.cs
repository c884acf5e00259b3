/*
 * Runs the themes menu. Start shows the panel, refreshes the items' looks through MenuHandler and
 * subscribes to theme clicks and Back; Stop undoes this. A click is matched to a theme by name,
 * with case ignored. A locked theme is first paid for with ThemePrice coins and gets a saved
 * unlocked flag. The theme then becomes the stored current theme, OnThemeChange is raised and the
 * items are refreshed. Back goes to the game-over menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    /// <summary>
    /// The themes menu: a click selects an unlocked theme, or buys a locked one when the coins
    /// cover its price.
    /// </summary>
    public class MenuStateTheme : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelThemes;
            [SerializeField] private int themePrice;

            public GameObject PanelThemes { get { return panelThemes; } }
            public int ThemePrice { get { return themePrice; } }
        }

        private Settings settings;

        public MenuStateTheme(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            settings.PanelThemes.SetActive(true);
            menuHandler.MenuThemesStatus();
            MenuEvent.OnClickTheme += ClickTheme;
            MenuEvent.OnBackFromThemes += Back;
        }

        private void ClickTheme(Text strTheme)
        {
            foreach (MenuTheme menuTheme in menuHandler.MenuThemes)
            {
                string themeName = menuTheme.Name.ToLower();
                if (themeName != strTheme.text.ToLower())
                {
                    continue;
                }

                // The key joins the unlocked prefix with the lower-cased name, so the same flag is
                // found whatever case the item name uses.
                string _themeIsUn = Constants._isUnlocked + themeName;
                if (!PlayerPrefsX.GetBool(_themeIsUn))
                {
                    // Too few coins leave the theme locked and the selection as it was.
                    if (PrefsCenter.CoinsCount < settings.ThemePrice)
                    {
                        return;
                    }
                    // With 120 coins and a price of 100, 20 coins remain and the theme unlocks;
                    // with 90 coins the check above returns first.
                    PrefsCenter.CoinsCount -= settings.ThemePrice;
                    PlayerPrefsX.SetBool(_themeIsUn, true);
                }

                PrefsCenter.CurrentTheme = menuTheme.Name;
                MenuEvent.OnThemeChange(menuTheme.Name);
                menuHandler.MenuThemesStatus();
            }
        }

        private void Back()
        {
            menuHandler.ChangeState(MenuStates.GameOver);
        }

        public override void Stop()
        {
            MenuEvent.OnClickTheme -= ClickTheme;
            MenuEvent.OnBackFromThemes -= Back;
            settings.PanelThemes.SetActive(false);
        }
    }
}
