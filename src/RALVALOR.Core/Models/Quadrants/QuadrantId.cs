/*
 * Quadrant identifiers with explicit values; no member is 0, so default(QuadrantId) names none.
 */
namespace RALVALOR.Core.Models.Quadrants;

public enum QuadrantId
{
    Center = 5,
    NorthEast = 10,
    SouthEast = 11,
    South = 12,
    SouthWest = 13,
    NorthWest = 14,
    North = 15
}
