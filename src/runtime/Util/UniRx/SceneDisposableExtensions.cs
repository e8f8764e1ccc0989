/*
 * Registers a disposable with SceneDisposable's shared list, to be disposed when the scene's
 * holder is. AddToScene returns it for chaining, while AddToSceneAndForget returns nothing.
 */
using System;

namespace RALVALOR.Core.Util.UniRx
{
    public static class SceneDisposableExtensions
    {
        public static T AddToScene<T>(this T disposable) where T : IDisposable
        {
            SceneDisposable.AddToScene(disposable);
            return disposable;
        }

        public static void AddToSceneAndForget(this IDisposable disposable)
        {
            SceneDisposable.AddToScene(disposable);
        }
    }
}
