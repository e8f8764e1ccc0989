/*
 * Splits every quadrant of the map shape into a fixed number of sectors. Each sector is a center
 * plus positions gathered outward by distance from it. Sectors are kept in a per-quadrant
 * dictionary keyed by sector index. Initialize chooses the centers fresh, while Load rebuilds the
 * layout from centers stored in the repository and restores explorer reservations. Both go through
 * CreateSectors and differ only in how each center is chosen. Save replaces the repository
 * contents with one DTO per sector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using Zenject;

namespace RALVALOR.Core.Models.Sectors
{
    public class SectorService : ISectorService, IInitializable, IPersistenceService
    {
        private readonly ISectorRepository _repository;
        private readonly IMapShapeService _mapShapeService;
        private readonly MapConfiguration _mapConfiguration;

        /// <summary>
        /// Quadrant to (sector index to Sector); CreateSectors replaces each quadrant's inner
        /// dictionary whole.
        /// </summary>
        private readonly IDictionary<QuadrantId, IDictionary<int, Sector>> _sectors =
            new Dictionary<QuadrantId, IDictionary<int, Sector>>();

        [Inject]
        public SectorService(ISectorRepository repository, IMapShapeService mapShapeService,
            MapConfiguration mapConfiguration)
        {
            _repository = repository;
            _mapShapeService = mapShapeService;
            _mapConfiguration = mapConfiguration;
        }

        public void Initialize()
        {
            var mapShape = _mapShapeService.Shape;
            var center = mapShape.Center;

            CreateSectors((takenPositions, quadrant, _) =>
            {
                // For non-outpost quadrants, positions within RadiusToExploreAroundCenter of the
                // origin are removed, the same area CreateSectors excludes from sectors.
                var quadrantPositions = mapShape.GetQuadrant(quadrant).Positions.ToHashSet();
                if (!quadrant.IsOutpostQuadrant())
                {
                    quadrantPositions.ExceptWith(
                        Position.Origin.WithinDistance(_mapConfiguration.RadiusToExploreAroundCenter));
                }

                // The first sector may start at any free position; later centers must neighbour an
                // already taken position. Candidates are narrowed by SelectMin on distance to the
                // map center, and TakeRandomOne picks one of them.
                return quadrantPositions
                    .Where(p => !takenPositions.Contains(p))
                    .Where(p => takenPositions.Count == 0 || p.NeighbouringPositions.Any(takenPositions.Contains))
                    .SelectMin(p => p.DistanceTo(center))
                    .TakeRandomOne();
            });
        }

        public Sector GetSector(QuadrantId quadrantId, int index)
        {
            // Plain dictionary indexing, so an unknown quadrant or index throws
            // KeyNotFoundException.
            return _sectors[quadrantId][index];
        }

        public IEnumerable<Sector> GetSectors(QuadrantId quadrantId)
        {
            return _sectors[quadrantId].Values;
        }

        public Sector GetSector(Position position)
        {
            // Linear search over all sectors of all quadrants; yields default when no sector
            // contains the position.
            return _sectors.Values.SelectMany(s => s.Values).FirstOrDefault(s => s.Positions.Contains(position));
        }

        public void Save()
        {
            // Clearing first keeps entries from an earlier layout from remaining next to the
            // current ones.
            _repository.RemoveAll();

            foreach ((QuadrantId _, IDictionary<int, Sector> quadrantSectors) in _sectors)
            {
                foreach ((int _, Sector sector) in quadrantSectors)
                {
                    _repository.Save(sector.ToDto());
                }
            }
        }

        public void Load()
        {
            // With nothing stored, the layout built by Initialize stays in place.
            if (!_repository.HasAny()) return;

            // Each center comes from the stored DTO with the same quadrant and index, so the saved
            // layout is regrown instead of random choices. A stored entry is expected for every
            // index the shape asks for.
            CreateSectors((_, quadrant, sectorIndex) => Position.Of(
                _repository.FindById(new SectorId(quadrant, sectorIndex)).Value.Center));

            _repository.FindAll().ForEach(dto =>
            {
                // An explorer of -1 marks a sector with no reservation.
                if (dto.Explorer != -1)
                {
                    _sectors[dto.Id.QuadrantId][dto.Id.SectorIndex].ReserveExplorer(dto.Explorer);
                }
            });
        }

        private void CreateSectors(Func<ISet<Position>, QuadrantId, int, Position> centerFunc)
        {
            var mapShape = _mapShapeService.Shape;

            foreach (var quadrant in mapShape.Quadrants)
            {
                _sectors[quadrant] = new Dictionary<int, Sector>();
                // Holds this quadrant's positions that sectors may cover; the growth filter below
                // keeps each sector inside this set.
                var takenPositions = new HashSet<Position>(mapShape.GetQuadrant(quadrant).Positions);
                
                if (!quadrant.IsOutpostQuadrant())
                {
                    takenPositions.ExceptWith(Position.Origin.WithinDistance(_mapConfiguration.RadiusToExploreAroundCenter));
                }
                
                // Counted after the central area is removed, so the sector sizes are split from
                // the usable positions only.
                var quadrantPositionCount = takenPositions.Count;

                HashSet<Position> sectorTakenPositions = new();

                var sectorCount = quadrant.IsOutpostQuadrant()
                    ? mapShape.NumberOfSectorsPerOutpostQuadrant
                    : mapShape.NumberOfSectorsInCenterQuadrant;
                // Partition gives one target size per sector, and the array is read by sector
                // index in the loop below.
                var positionCounts = quadrantPositionCount.Partition(sectorCount).ToArray();

                for (var index = 0; index < sectorCount; index++)
                {
                    Position center = centerFunc(sectorTakenPositions, quadrant, index);
                    var expectedPositionCount = positionCounts[index];
                    // The center is marked taken before growth, so neither this sector's growth
                    // nor later sectors can claim it again.
                    sectorTakenPositions.Add(center);

                    var positions = new HashSet<Position> { center };
                    var distance = 1;

                    // Gathers free positions of the quadrant at distance 1, 2 and so on from the
                    // center until the target size is reached. For example, a target of 4 takes
                    // the center plus the first 3 free positions at distance 1, or moves on to
                    // distance 2 if distance 1 yields fewer.
                    while (positions.Count < expectedPositionCount)
                    {
                        var nextPositions = center.AtDistance(distance)
                            .Where(takenPositions.Contains)
                            .Where(p => !sectorTakenPositions.Contains(p));

                        foreach (var nextPosition in nextPositions)
                        {
                            sectorTakenPositions.Add(nextPosition);
                            positions.Add(nextPosition);
                            if (positions.Count == expectedPositionCount)
                            {
                                break;
                            }
                        }

                        // Leaves the outer loop as soon as the inner break has reached the target,
                        // so the distance is not advanced again.
                        if (positions.Count == expectedPositionCount) break;
                        distance++;
                    }

                    _sectors[quadrant][index] = new Sector(quadrant, index, center, positions);
                }
            }
        }
    }
}
