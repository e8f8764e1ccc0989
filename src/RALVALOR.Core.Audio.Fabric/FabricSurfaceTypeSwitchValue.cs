/*
 * Nine surface kinds implicitly numbered 0 to 8, so inserting a member renumbers every later one.
 */
namespace RALVALOR.Core.Audio.Fabric
{
    public enum FabricSurfaceTypeSwitchValue
    {
        Plain,
        Forest,
        Rock,
        PoppyField,
        ToadPond,
        MushroomSwamp,
        CopperOre,
        Ruin,
        Water
    }
}
