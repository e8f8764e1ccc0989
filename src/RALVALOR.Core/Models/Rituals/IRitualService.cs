/*
 * Resolves the ritual belonging to a given quadrant.
 */
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Rituals
{
    public interface IRitualService
    {
        IRitual Get(QuadrantId quadrantId);
    }
}
