using System;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    // Holds what is added to the scene (AddToScene) and disposes it when the scene's container is disposed,
    // i.e. when the scene ends. The holder is static so that subscriptions made before this is resolved count too.
    public class SceneDisposable : ISceneDisposable, IDisposable
    {
        private static readonly CompositeDisposable Disposables = new CompositeDisposable();

        public void Add(IDisposable disposable)
        {
            AddToScene(disposable);
        }

        internal static void AddToScene(IDisposable disposable)
        {
            Disposables.Add(disposable);
        }

        public void Dispose()
        {
            Disposables.Clear();
        }
    }
}
