/*
 * Serves as a thin front for agents that explore sectors. Exploration, sector lookup and
 * reservation queries are passed straight to the sector services. Reservations are found by
 * matching a sector's Explorer against an id. The tile lookup for a sector is the one step that
 * keeps state: it memoizes only the sector requested most recently.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class SectorEnvironment : ISectorEnvironment
    {
        private readonly ISectorService _sectorService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly ITileService _tileService;

        /// <summary>
        /// This cache holds at most one entry, because every miss in GetTilesInSector empties it
        /// before adding.
        /// </summary>
        private readonly IDictionary<Sector, ISet<ITile>> _tilesInSectorCache =
            new Dictionary<Sector, ISet<ITile>>();

        public SectorEnvironment(ISectorService sectorService, ISectorExplorationService sectorExplorationService,
            ITileService tileService)
        {
            _sectorService = sectorService;
            _sectorExplorationService = sectorExplorationService;
            _tileService = tileService;
        }

        public float GetExplorationRate(QuadrantId quadrantId)
        {
            return _sectorExplorationService.GetExplorationRate(quadrantId);
        }

        public void Explore(Sector sector)
        {
            _sectorExplorationService.Explore(sector);
        }

        public IEnumerable<Sector> GetUnreservedSectors(QuadrantId quadrantId)
        {
            return _sectorService.GetSectors(quadrantId).Where(sector => !sector.IsReserved);
        }

        /// <summary>
        /// Returns null when no sector in the quadrant carries this explorer id.
        /// </summary>
        public Sector GetSectorReservedFor(QuadrantId quadrantId, int explorer)
        {
            return _sectorService.GetSectors(quadrantId).FirstOrDefault(sector => sector.Explorer == explorer);
        }

        public IEnumerable<ITile> GetTilesInSector(Sector sector)
        {
            // The set returned is the instance stored in the cache, so every caller shares it.
            if (_tilesInSectorCache.TryGetValue(sector, out var tiles))
            {
                return tiles;
            }

            // This cache suits repeated queries for a single sector. For example, asking for A,
            // then B, then A again builds A's tiles twice, since caching B dropped A.
            if (_tilesInSectorCache.Keys.Count > 0)
            {
                _tilesInSectorCache.Clear();
            }

            // Each position is resolved through the tile service, and ToHashSet collapses any
            // position that appears twice.
            var tileObjects = sector.Positions.Select(position => _tileService.Get(position)).ToHashSet();
            _tilesInSectorCache.Add(sector, tileObjects);
            return tileObjects;
        }

        public Sector GetSector(Position position)
        {
            return _sectorService.GetSector(position);
        }

        public bool TryGetSectorReservedByAgent(Agent agent, out Sector sector)
        {
            // The search is limited to the agent's quadrant, so a reservation held in another
            // quadrant is not found.
            sector = _sectorService.GetSectors(agent.QuadrantId).FirstOrDefault(a => a.Explorer == agent.Id);
            return sector != null;
        }
    }
}
