// Stand-in for Zenject's MonoInstaller and SceneContext: installers fill one container on Awake,
// Start creates and initializes the IInitializables, Update ticks the ITickables.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        protected internal DiContainer Container { get; internal set; }

        public virtual void InstallBindings() { }
    }

    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public DiContainer Container { get; private set; }
        List<ITickable> tickables;

        void Awake()
        {
            Container = new DiContainer();
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
        }

        void Start()
        {
            var initializables = Container.ResolveAll<IInitializable>();
            tickables = Container.ResolveAll<ITickable>();
            foreach (var i in initializables) i.Initialize();
        }

        void Update()
        {
            foreach (var t in tickables) t.Tick();
        }
    }
}
