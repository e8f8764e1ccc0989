/*
 * Three pillar sizes, small to large, for monument pillars.
 */
namespace RALVALOR.Core.Models.Monument.Pillars
{
    public enum MonumentPillarShape
    {
        PillarSmall,
        PillarMedium,
        PillarLarge,
    }
}
