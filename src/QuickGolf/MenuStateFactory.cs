/*
 * Turns a MenuStates value into a new MenuState object, with one concrete class per value, built
 * by the Zenject container so each gets its injected dependencies. A fresh instance is made on
 * every call, so no menu state keeps data between visits.
 */
using UnityEngine;
using Zenject;
using ModestTree;

namespace QuickGolf
{
    public class MenuStateFactory
    {
        private readonly DiContainer container;

        public MenuStateFactory(DiContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// constructorArgs are passed on unchanged and must supply the chosen class's constructor
        /// parameters that the container cannot provide, such as the coin amount for EarnCoins.
        /// </summary>
        public MenuState Create(MenuStates state, params object[] constructorArgs)
        {
            switch (state)
            {
                case MenuStates.InGameStart:
                    return container.Instantiate<MenuStateStart>(constructorArgs);

                case MenuStates.InGameTimer:
                    return container.Instantiate<MenuStateTimerShow>(constructorArgs);

                case MenuStates.GameOver:
                    return container.Instantiate<MenuStateGameOver>(constructorArgs);

                case MenuStates.ShowText:
                    return container.Instantiate<MenuStateShowText>(constructorArgs);

                case MenuStates.RateUs:
                    return container.Instantiate<MenuStateRateUs>(constructorArgs);

                case MenuStates.Gift:
                    return container.Instantiate<MenuStateGift>(constructorArgs);

                case MenuStates.ThemeShow:
                    return container.Instantiate<MenuStateTheme>(constructorArgs);

                case MenuStates.Revive4Video:
                    return container.Instantiate<MenuStateReviveForVideo>(constructorArgs);

                case MenuStates.EarnCoins:
                    return container.Instantiate<MenuStateEarnCoins>(constructorArgs);

                case MenuStates.Tutorial:
                    return container.Instantiate<MenuStateTutorial>(constructorArgs);
                default:
                    // Unmapped values fail the assertion and the method returns null.
                    Assert.That(false);
                    break;
            }
            return null;
        }
    }
}
