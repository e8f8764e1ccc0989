/*
 * The intro cutscene's shots, numbered one to seven, some split into lettered sub-shots from A to
 * E.
 */
namespace RALVALOR.Core.CutScenes {
    public enum IntroCutSceneShot {
        Shot1,
        Shot2A,
        Shot2B,
        Shot3A,
        Shot3B,
        Shot4,
        Shot5,
        Shot6,
        Shot7A,
        Shot7B,
        Shot7C,
        Shot7D,
        Shot7E
    }
}
