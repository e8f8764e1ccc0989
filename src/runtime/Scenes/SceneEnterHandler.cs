/*
 * Callback receiving the id of the scene being entered.
 */
namespace RALVALOR.Core.Scenes
{
    public delegate void SceneEnterHandler(SceneId sceneId);
}
