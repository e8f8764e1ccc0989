/*
 * Seven macro tile shapes, declared from Enormous down to Small.
 */
namespace RALVALOR.Core.Models.MacroTiles
{
    public enum MacroTileSize
    {
        Enormous,
        Huge,
        Large,
        MediumTiltedLeft,
        MediumTiltedRight,
        MediumTriangle,
        Small
    }
}
