/*
 * Tracks, for each quadrant, the index of the last explored sector, starting at -1 for every
 * quadrant of the map shape. Sectors are revealed in index order by looking them up in
 * ISectorService. Each exploring call advances the index, raises OnSectorExplored with the
 * revealed centers and positions, then raises OnExplorationRateChanged with the new fraction.
 * Initialize must run before Load or any Explore call so the dictionary exists. Save writes one
 * DTO per quadrant; Load overwrites the stored indexes and announces each loaded rate.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Sectors
{
    public class SectorExplorationService : ISectorExplorationService, IInitializable, IPersistenceService
    {
        private readonly ISectorExplorationRepository _repository;
        private readonly ISectorService _sectorService;
        private readonly IMapShapeService _mapShapeService;

        /// <summary>
        /// Last explored sector index per quadrant; -1 means nothing is explored yet, and index + 1
        /// is the number of explored sectors.
        /// </summary>
        private IDictionary<QuadrantId, int> _exploredIndexes;

        [Inject]
        public SectorExplorationService(ISectorExplorationRepository repository, ISectorService sectorService,
            IMapShapeService mapShapeService)
        {
            _repository = repository;
            _sectorService = sectorService;
            _mapShapeService = mapShapeService;
        }

        public void Initialize()
        {
            _exploredIndexes = _mapShapeService.Shape.Quadrants.ToDictionary(key => key, _ => -1);
        }

        public event SectorExploredHandler OnSectorExplored;
        public event ExplorationRateChangedHandler OnExplorationRateChanged;

        public void Explore(QuadrantId quadrantId, int numberOfSectorsToExplore)
        {
            int currentTotalIndex = _exploredIndexes[quadrantId];
            int indexNumber = 0;
            List<Position> exploredCenters = new();
            List<Position> exploredPositions = new();
            int maxIndex = quadrantId.IsOutpostQuadrant()
                ? _mapShapeService.Shape.NumberOfSectorsPerOutpostQuadrant
                : _mapShapeService.Shape.NumberOfSectorsInCenterQuadrant;

            // Stops at the quadrant's last index or after the requested count. For example, with 5
            // sectors, index 2 and a request of 4, only indexes 3 and 4 are revealed.
            while (currentTotalIndex + 1 < maxIndex && indexNumber < numberOfSectorsToExplore)
            {
                currentTotalIndex++;
                Sector sector = _sectorService.GetSector(quadrantId, currentTotalIndex);
                exploredCenters.Add(sector.Center);
                exploredPositions.AddRange(sector.Positions);
                indexNumber++;
                // The stored index is incremented alongside the local copy so both stay equal
                // through the loop.
                _exploredIndexes[quadrantId]++;
            }

            // Events fire only if at least one sector was revealed, so a fully explored quadrant
            // or a request of zero raises nothing.
            if (exploredCenters.Count > 0)
            {
                SectorExplorationResult explorationResult =
                    new(quadrantId, exploredCenters, exploredPositions, true);
                OnSectorExplored?.Invoke(explorationResult);
                OnExplorationRateChanged?.Invoke(quadrantId, GetExplorationRate(quadrantId));
            }
        }

        public void Explore(Sector sector)
        {
            // Advances the quadrant's count by one and reports only the given sector, whatever its
            // index.
            _exploredIndexes[sector.QuadrantId]++;
            SectorExplorationResult explorationResult = new(sector.QuadrantId, new List<Position> { sector.Center },
                sector.Positions.ToList(), false);
            OnSectorExplored?.Invoke(explorationResult);
            OnExplorationRateChanged?.Invoke(sector.QuadrantId, GetExplorationRate(sector.QuadrantId));
        }

        public void ExploreAll(QuadrantId quadrantId)
        {
            // Same loop as Explore without the count limit: every remaining sector of the quadrant
            // is revealed in one result.
            int currentTotalIndex = _exploredIndexes[quadrantId];
            List<Position> exploredCenters = new();
            List<Position> exploredPositions = new();
            int maxIndex = quadrantId.IsOutpostQuadrant()
                ? _mapShapeService.Shape.NumberOfSectorsPerOutpostQuadrant
                : _mapShapeService.Shape.NumberOfSectorsInCenterQuadrant;

            while (currentTotalIndex + 1 < maxIndex)
            {
                currentTotalIndex++;
                Sector sector = _sectorService.GetSector(quadrantId, currentTotalIndex);
                exploredCenters.Add(sector.Center);
                exploredPositions.AddRange(sector.Positions);
                _exploredIndexes[quadrantId]++;
            }

            if (exploredCenters.Count > 0)
            {
                SectorExplorationResult explorationResult =
                    new(quadrantId, exploredCenters, exploredPositions, true);
                OnSectorExplored?.Invoke(explorationResult);
                OnExplorationRateChanged?.Invoke(quadrantId, GetExplorationRate(quadrantId));
            }
        }

        public float GetExplorationRate(QuadrantId quadrantId)
        {
            // Fraction of sectors explored. For example, index 2 in a quadrant of 8 sectors gives
            // (2 + 1) / 8 = 0.375, and the last index gives 1.
            return (_exploredIndexes[quadrantId] + 1f) / (quadrantId.IsOutpostQuadrant()
                ? _mapShapeService.Shape.NumberOfSectorsPerOutpostQuadrant
                : _mapShapeService.Shape.NumberOfSectorsInCenterQuadrant);
        }

        public void Save()
        {
            // Every quadrant is saved, including unexplored ones with index -1.
            foreach ((QuadrantId quadrantId, int currentSector) in _exploredIndexes)
            {
                _repository.Save(new SectorExplorationDto(quadrantId, currentSector));
            }
        }

        public void Load()
        {
            foreach (SectorExplorationDto exploration in _repository.FindAll())
            {
                // Quadrants without a stored entry keep their current index; the rate event fires
                // for each loaded quadrant so listeners refresh.
                _exploredIndexes[exploration.Id] = exploration.ExploredIndex;
                OnExplorationRateChanged?.Invoke(exploration.Id, GetExplorationRate(exploration.Id));
            }
        }
    }
}
