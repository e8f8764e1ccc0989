/*
 * Identifies each of the five monument districts by kind.
 */
namespace RALVALOR.Core.Models.Monument.Districts
{
    public enum MonumentDistrictType
    {
        Wood,
        Stone,
        Food,
        Copper,
        Relic
    }
}
