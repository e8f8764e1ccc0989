using System;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    // Holds what is added to the project (AddToProject) and disposes it when the project's container is disposed,
    // i.e. when the game ends. The holder is static so that subscriptions made before this is resolved count too.
    public class ProjectDisposable : IProjectDisposable, IDisposable
    {
        private static readonly CompositeDisposable Disposables = new CompositeDisposable();

        public void Add(IDisposable disposable)
        {
            AddToProject(disposable);
        }

        internal static void AddToProject(IDisposable disposable)
        {
            Disposables.Add(disposable);
        }

        public void Dispose()
        {
            Disposables.Clear();
        }
    }
}
