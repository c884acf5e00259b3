/*
 * Zenject installer for the game scene. The game controller, ball, punch cursor, levels manager,
 * themes controller and camera are each bound as one instance and also exposed as IInitializable
 * and ITickable, so Zenject calls their Initialize and Tick. Ball and punch state factories are
 * added too. The inspector-filled Settings tree is split into its blocks, each bound by its own
 * type, and that is how Ball, the ball states and the rest receive their configuration.
 */
using System;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    public class QuickGolfInstaller : MonoInstaller
    {
        [SerializeField] Settings settings;

        [Serializable]
        public class Settings
        {
            public GameController.Settings gameController;
            public BallSettings ball;
            public PunchSettings punchCursor;
            public ThemesController.Settings themeData;
            public LevelsManager.Settings levels;
            public CameraCtrl.Settings camera;

            /// <summary>
            /// Groups the ball prefab with the settings for Ball and for the punched and dead
            /// states. BallStateStart takes no settings.
            /// </summary>
            [Serializable]
            public class BallSettings
            {
                public GameObject Prefab;
                public Ball.Settings ballSettings;
                public BallStatePunched.Settings StatePunched;
                public BallStateDead.Settings StateDead;
            }

            [Serializable]
            public class PunchSettings
            {
                public PunchCursor.Settings punchCursorSettings;
                public PunchStatePower.Settings StatePower;
                public PunchStateRotate.Settings StateRotate;
            }
        }

        public override void InstallBindings()
        {
            InstallSpeedGolf();
            InstallSettings();
        }

        private void InstallSpeedGolf()
        {
            // AsSingle on the same concrete type makes all three bindings share one
            // GameController, and the same holds for the groups below.
            Container.Bind<IInitializable>().To<GameController>().AsSingle();
            Container.Bind<ITickable>().To<GameController>().AsSingle();
            Container.Bind<GameController>().AsSingle();

            //States
            Container.Bind<BallStateFactory>().AsSingle();

            Container.Bind<IInitializable>().To<Ball>().AsSingle();
            Container.Bind<ITickable>().To<Ball>().AsSingle();
            Container.Bind<Ball>().AsSingle();

            // BallHooks is supplied via FromComponent on the prefab object and goes only to Ball,
            // which subscribes to its collision events.
            Container.Bind<BallHooks>().FromComponent(settings.ball.Prefab).AsSingle().WhenInjectedInto<Ball>();

            Container.Bind<PunchStateFactory>().AsSingle();

            Container.Bind<IInitializable>().To<PunchCursor>().AsSingle();
            Container.Bind<ITickable>().To<PunchCursor>().AsSingle();
            Container.Bind<PunchCursor>().AsSingle();
            
            //levels
            Container.Bind<IInitializable>().To<LevelsManager>().AsSingle();
            Container.Bind<ITickable>().To<LevelsManager>().AsSingle();
            Container.Bind<LevelsManager>().AsSingle();

            //Theme
            Container.Bind<IInitializable>().To<ThemesController>().AsSingle();
            Container.Bind<ITickable>().To<ThemesController>().AsSingle();
            Container.Bind<ThemesController>().AsSingle();

            //CameraCtrl
            Container.Bind<IInitializable>().To<CameraCtrl>().AsSingle();
            Container.Bind<ITickable>().To<CameraCtrl>().AsSingle();
            Container.Bind<CameraCtrl>().AsSingle();
        }

        private void InstallSettings()
        {
            Container.BindInstance(settings.gameController);
            // These instances fill the Settings parameters of Ball and of the states that
            // BallStateFactory creates through container.Instantiate. Without them, creating those
            // states would fail to resolve.
            Container.BindInstance(settings.ball.ballSettings);
            Container.BindInstance(settings.ball.StateDead);
            Container.BindInstance(settings.ball.StatePunched);

            Container.BindInstance(settings.punchCursor.punchCursorSettings);
            Container.BindInstance(settings.punchCursor.StateRotate);
            Container.BindInstance(settings.punchCursor.StatePower);

            Container.BindInstance(settings.themeData);
            Container.BindInstance(settings.levels);

            Container.BindInstance(settings.camera);
        }
    }
}
