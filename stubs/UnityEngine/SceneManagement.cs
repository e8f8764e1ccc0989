// Stand-in for UnityEngine.SceneManagement (Unity engine, the host): scenes are names; loading one ends the
// active scene (sceneUnloaded) and makes the new one active (sceneLoaded). The player builds what a scene holds.
// LoadSceneAsync loads at once; its AsyncOperation is done, and a handler added to `completed` is called at once, as
// Unity calls one that is added after the operation completed.
using System;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed
        {
            add => value(this);
            remove { }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        private static Scene _activeScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => _activeScene;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (_activeScene.IsValid() && mode == LoadSceneMode.Single)
                sceneUnloaded?.Invoke(_activeScene);
            // An additive load also becomes the active scene here; in Unity the active scene
            // stays.
            _activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(_activeScene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }
    }
}
