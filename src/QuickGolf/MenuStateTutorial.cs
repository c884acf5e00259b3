/*
 * Shows the tutorial panel from Start until the mouse button comes up. It then saves that the
 * tutorial was passed and switches to the timer state; Stop hides the panel.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Shows how to shoot until the first shot is released, then starts the timer.
    /// </summary>
    public class MenuStateTutorial : MenuState
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject panelTutorial;

            public GameObject PanelTutorial { get { return panelTutorial; } }
        }

        private Settings settings;

        public MenuStateTutorial(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            settings.PanelTutorial.SetActive(true);
        }

        public override void Update()
        {
            // A release, not a press, ends the tutorial, so the flag is saved only once the button
            // is let go.
            if (Input.GetMouseButtonUp(0))
            {
                PrefsCenter.IsTutorialPassed = true;
                menuHandler.ChangeState(MenuStates.InGameTimer);
            }
        }

        public override void Stop()
        {
            settings.PanelTutorial.SetActive(false);
        }
    }
}
