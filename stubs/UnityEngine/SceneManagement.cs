// Stand-in for UnityEngine.SceneManagement (Unity engine, the host): scenes are names; loading one ends the
// active scene (sceneUnloaded) and makes the new one active (sceneLoaded). The player builds what a scene holds.
using System;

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
            _activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(_activeScene, mode);
        }
    }
}
