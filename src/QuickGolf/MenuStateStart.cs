/*
 * Runs the in-game panel before the first shot. Start shows the panel and the close button, writes
 * the level number and subscribes Close; Stop undoes each of these. Close does not change the
 * state itself: it only raises the game-over-from-close event.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// The in-game panel with the close button and the level number; the first mouse press
    /// starts the timer.
    /// </summary>
    public class MenuStateStart : MenuState
    {
        [Serializable]
        public class Settings
        {
        }

        public MenuStateStart(MenuHandler menuHandler) : base(menuHandler)
        {
        }

        public override void Start()
        {
            menuHandler.PanelInGame.SetActive(true);
            menuHandler.BtnClose.SetActive(true);
            // Concatenating with an empty string turns the int into its text, for example 7 into
            // "7".
            menuHandler.TxtLevelNumb.text = string.Empty + menuHandler.LevelScore;

            MenuEvent.OnBtnClose += Close;
        }

        public override void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                menuHandler.ChangeState(MenuStates.InGameTimer);
            }
        }

        private void Close()
        {
            GameEvent.OnGameOverFromClose();
        }

        public override void Stop()
        {
            MenuEvent.OnBtnClose -= Close;
            menuHandler.BtnClose.SetActive(false);
            menuHandler.PanelInGame.SetActive(false);
        }
    }
}
