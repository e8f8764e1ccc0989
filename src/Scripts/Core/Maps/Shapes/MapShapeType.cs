/*
 * One shape kind, seven hexagons, with the explicit value 3.
 */
namespace RALVALOR.Core.Maps.Shapes
{
    public enum MapShapeType
    {
        SevenHexagonsShape = 3,
    }
}
