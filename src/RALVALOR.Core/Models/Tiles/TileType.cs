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

    public enum TileType
    {
        Plain = 1,
        Forest,
        Rock,
        ToadPond,
        MushroomSwamp,
        PoppyField,
        Mountain,
        CopperOre,
        Ruin,
    }
}
