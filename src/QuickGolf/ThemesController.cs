using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    /// <summary>
    /// Shows the scenery of the stored theme, and of each theme the menu changes to.
    /// </summary>
    public class ThemesController : IInitializable, ITickable
    {
        Settings settings;

        [Serializable]
        public class Settings
        {
            [SerializeField] private List<Theme> themes;

            public List<Theme> Themes { get { return themes; } }
        }

        [Serializable]
        public class Theme
        {
            [SerializeField] private string name;
            [SerializeField] private GameObject scenery;

            public string Name { get { return name; } }
            public GameObject Scenery { get { return scenery; } }
        }

        public ThemesController(Settings settings)
        {
            this.settings = settings;
        }

        public void Initialize()
        {

        }

        public void Tick()
        {

        }

        /// <summary>
        /// Called by MenuHandler once its theme list is filled; the first theme is stored when
        /// none is.
        /// </summary>
        public void InitAfterMenu()
        {
            if (PrefsCenter.CurrentTheme == string.Empty)
            {
                PrefsCenter.CurrentTheme = settings.Themes[0].Name;
            }
            ApplyTheme(PrefsCenter.CurrentTheme);
            MenuEvent.OnThemeChange += ApplyTheme;
        }

        private void ApplyTheme(string themeName)
        {
            foreach (var theme in settings.Themes)
            {
                theme.Scenery.SetActive(theme.Name.ToLower() == themeName.ToLower());
            }
        }
    }
}
