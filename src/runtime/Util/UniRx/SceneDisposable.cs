using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Util.UniRx
{
    // Holds what is added to the scene (AddToScene) and disposes it when the scene's container is disposed,
    // i.e. when the scene ends. The holder is static so that subscriptions made before this is resolved count too.
    // The last added is disposed first, so that an event's handlers come off from its end.
    public class SceneDisposable : ISceneDisposable, IDisposable
    {
        private static readonly List<IDisposable> Disposables = new List<IDisposable>();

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
            for (var i = Disposables.Count - 1; i >= 0; i--)
            {
                Disposables[i].Dispose();
            }
            Disposables.Clear();
        }
    }
}
