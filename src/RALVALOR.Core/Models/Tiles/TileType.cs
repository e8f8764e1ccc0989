/*
 * Tile hole states and styles; NoHole is 0, and TileStyle has no 0 member.
 */
namespace RALVALOR.Core.Models.Tiles
{
    public enum TileHoleState
    {
        NoHole = 0,
        Hole = 1,
        WalkableHole = 2,
    }

    public enum TileStyle
    {
        Style1 = 1,
        Style2 = 2,
    }
}
