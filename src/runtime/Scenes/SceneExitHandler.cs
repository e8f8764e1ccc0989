/*
 * Callback receiving the id of the scene being exited.
 */
namespace RALVALOR.Core.Scenes
{
    public delegate void SceneExitHandler(SceneId sceneId);
}
