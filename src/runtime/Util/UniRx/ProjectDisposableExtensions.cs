/*
 * Registers a disposable with ProjectDisposable's shared holder and returns it, so registration
 * chains onto a subscription.
 */
using System;

namespace RALVALOR.Core.Util.UniRx
{
    public static class ProjectDisposableExtensions
    {
        public static T AddToProject<T>(this T disposable) where T : IDisposable
        {
            ProjectDisposable.AddToProject(disposable);
            return disposable;
        }
    }
}
