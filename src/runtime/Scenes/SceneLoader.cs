/*
 * Switches Unity scenes asynchronously and reports each switch. The exit event fires for the
 * current scene before the load starts, and IsLoading stays true until Unity's load operation
 * completes. Only then do CurrentSceneId and the enter event change. The menu and main helpers
 * just choose which scene to enter.
 */
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RALVALOR.Core.Scenes
{
    public class SceneLoader : ISceneLoader
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(SceneLoader));

        public event SceneEnterHandler OnSceneEnter;
        public event SceneExitHandler OnSceneExit;

        public SceneId? CurrentSceneId { get; private set; }

        public bool IsLoading { get; private set; }

        public void EnterScene(SceneId sceneId)
        {
            if (CurrentSceneId.HasValue)
            {
                OnSceneExit?.Invoke(CurrentSceneId.Value);
            }

            Logger.LogInfo($"Entering scene {sceneId}");
            IsLoading = true;
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneId.ToString());
            operation.completed += _ =>
            {
                IsLoading = false;

                // The scene id is set before OnSceneEnter is raised, so handlers already see the
                // new scene as current.
                CurrentSceneId = sceneId;
                OnSceneEnter?.Invoke(sceneId);
            };
        }

        public void LoadMainMenuScene() => EnterScene(SceneId.MainMenu);

        public void LoadMainScene() => EnterScene(SceneId.Main);

        public void QuitGame() => Application.Quit();
    }
}
