/*
 * Works with the sectors inside quadrants: the exploration rate, exploring a sector, reservations
 * per explorer, the tiles in a sector, and the sector at a position.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public interface ISectorEnvironment
    {
        float GetExplorationRate(QuadrantId quadrantId);
        
        void Explore(Sector sector);
        
        IEnumerable<Sector> GetUnreservedSectors(QuadrantId quadrantId);
        
        /// <summary>
        /// Here the explorer is identified by an int, but TryGetSectorReservedByAgent identifies it
        /// by an Agent.
        /// </summary>
        Sector GetSectorReservedFor(QuadrantId quadrantId, int explorer);
        
        IEnumerable<ITile> GetTilesInSector(Sector sector);
        
        Sector GetSector(Position position);

        bool TryGetSectorReservedByAgent(Agent agent, out Sector sector);
    }
}
