/*
 * Switches scenes and raises enter and exit events; CurrentSceneId is nullable and IsLoading flags
 * a load in progress.
 */
namespace RALVALOR.Core.Scenes
{
    public interface ISceneLoader
    {
        public event SceneEnterHandler OnSceneEnter;
        public event SceneExitHandler OnSceneExit;

        public SceneId? CurrentSceneId { get; }

        public void EnterScene(SceneId sceneId);

        public void LoadMainMenuScene();

        public void LoadMainScene();

        public void QuitGame();

        public bool IsLoading { get; }
    }
}
