/*
 * Identifies the four scenes the loader can enter.
 */
namespace RALVALOR.Core.Scenes
{
    public enum SceneId
    {
        Intro,
        MainMenu,
        IntroCutScene,
        Main
    }
}
