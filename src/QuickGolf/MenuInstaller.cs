/*
 * Zenject installer for the menu. It registers MenuHandler as one instance serving as
 * IInitializable, ITickable and itself, along with the menu state factory and an AsyncProcessor.
 * It then binds each settings block filled in the inspector by its own type, and that type match
 * is how the menu handler and menu states receive their configuration.
 */
using System;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    public class MenuInstaller : MonoInstaller
    {
        [SerializeField] MenuSettings settings;

        [Serializable]
        public class MenuSettings
        {
            public GameObject MenuEvent;

            public MenuHandler.MenuSettings menu;
            public MenuStateStart.Settings stateStart;
            public MenuStateTimerShow.Settings stateTimeShow;
            public MenuStateGameOver.Settings stateGameOver;
            public MenuStateRateUs.Settings stateRateUs;
            public MenuStateGift.Settings stateGift;
            public MenuStateEarnCoins.Settings stateEarnCoins;
            public MenuStateTheme.Settings stateThemes;
            public MenuStateReviveForVideo.Settings stateRevive4Video;
            public MenuStateTutorial.Settings stateTutorial;
        }


        public override void InstallBindings()
        {
            InstallMenu();
            InstallSettings();
        }

        private void InstallMenu()
        {
            // With AsSingle, all three bindings of MenuHandler resolve to the same instance, so
            // Zenject calls Initialize and Tick on the object that others inject.
            Container.Bind<IInitializable>().To<MenuHandler>().AsSingle();
            Container.Bind<ITickable>().To<MenuHandler>().AsSingle();
            Container.Bind<MenuHandler>().AsSingle();
            // WhenInjectedInto limits this GameObject to MenuHandler, so other classes asking for
            // a GameObject do not receive it.
            Container.BindInstance(settings.MenuEvent).WhenInjectedInto<MenuHandler>();

            Container.Bind<MenuStateFactory>().AsSingle();

            // FromGameObject places the AsyncProcessor on a new game object, which gives the plain
            // classes a component they can start coroutines on.
            Container.Bind<AsyncProcessor>().FromGameObject().AsSingle();
        }

        private void InstallSettings()
        {
            Container.BindInstance(settings.menu);
            Container.BindInstance(settings.stateStart);
            Container.BindInstance(settings.stateTimeShow);
            Container.BindInstance(settings.stateGameOver);
            Container.BindInstance(settings.stateRateUs);
            Container.BindInstance(settings.stateGift);
            Container.BindInstance(settings.stateThemes);
            Container.BindInstance(settings.stateRevive4Video);
            Container.BindInstance(settings.stateEarnCoins);
            Container.BindInstance(settings.stateTutorial);
        }
    }
}
