// Stand-in for Extenject's installers and contexts (Zenject, not served). A context makes its container (a scene's
// container asks the project's), runs its installers, then calls IInitializable.Initialize, ITickable.Tick each frame
// and IDisposable.Dispose when it ends, as Zenject's managers do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject]
        protected DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }

    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        internal void InstallBindings(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }

        public virtual void InstallBindings()
        {
        }
    }

    public abstract class Context : MonoBehaviour
    {
        private readonly List<ITickable> _tickables = new List<ITickable>();
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        public DiContainer Container { get; protected set; }

        public List<MonoInstaller> Installers { get; } = new List<MonoInstaller>();

        public void Install()
        {
            foreach (var installer in Installers)
                installer.InstallBindings(Container);
        }

        public void Resolve()
        {
            foreach (var initializable in Container.ResolveAllLocal<IInitializable>())
                initializable.Initialize();
            _tickables.AddRange(Container.ResolveAllLocal<ITickable>());
            _disposables.AddRange(Container.ResolveAllLocal<IDisposable>());
        }

        private void Update()
        {
            foreach (var tickable in _tickables)
                tickable.Tick();
        }

        public void Dispose()
        {
            for (var i = _disposables.Count - 1; i >= 0; i--)
                _disposables[i].Dispose();
            _disposables.Clear();
            _tickables.Clear();
        }
    }

    public class ProjectContext : Context
    {
        private static ProjectContext _instance;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The context is created empty here, with no installers run and no Initialize
                    // pass. Zenject builds it from a ProjectContext prefab in Resources, when one
                    // exists, and runs that prefab's installers and initializables.
                    _instance = new GameObject("ProjectContext").AddComponent<ProjectContext>();
                    _instance.Container = new DiContainer();
                }
                return _instance;
            }
        }

        public static bool HasInstance => _instance != null;

        public static void Reset()
        {
            _instance?.Dispose();
            _instance = null;
        }
    }

    public class SceneContext : Context
    {
        // Installs the scene's bindings, injects the scene's other behaviours, then initializes.
        public void Run()
        {
            Container = new DiContainer(ProjectContext.Instance.Container);
            Install();
            // Only the behaviours on this GameObject are injected here, while Zenject's scene
            // context injects every MonoBehaviour in the scene.
            foreach (var component in gameObject.Components)
            {
                if (component is MonoBehaviour and not MonoInstaller and not Context)
                    Container.Inject(component);
            }
            Resolve();
        }
    }
}
