/*
 * Wraps the scene loader's OnSceneEnter event as an observable of scene ids: each subscription
 * attaches its own handler, and disposing the subscription detaches it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Scenes
{
    public static class SceneLoaderExtensions
    {
        public static IObservable<SceneId> OnSceneEnterAsObservable(this ISceneLoader sceneLoader)
        {
            return Observable.FromEvent<SceneEnterHandler, SceneId>(
                h => sceneId => h(sceneId),
                h => sceneLoader.OnSceneEnter += h,
                h => sceneLoader.OnSceneEnter -= h);
        }
    }
}
