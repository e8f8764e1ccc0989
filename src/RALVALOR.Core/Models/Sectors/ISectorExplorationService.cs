/*
 * Declares sector exploration in three ways: by count within a quadrant, by single sector, or for
 * a whole quadrant. It also gives a float exploration rate per quadrant and has events for
 * explored sectors and rate changes.
 */
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Sectors
{
    public delegate void ExplorationRateChangedHandler(QuadrantId quadrantId, float rate);

    public interface ISectorExplorationService
    {
        event SectorExploredHandler OnSectorExplored;
        event ExplorationRateChangedHandler OnExplorationRateChanged;

        void Explore(QuadrantId quadrantId, int numberOfSectorsToExplore);

        void Explore(Sector sector);

        void ExploreAll(QuadrantId quadrantId);

        float GetExplorationRate(QuadrantId quadrantId);
    }
}
