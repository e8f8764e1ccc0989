/*
 * Computes the unexplored tiles where shadow tentacles show and reports the set when it changes,
 * using the same swapped double buffer as shadow fog. When the profile is active, light-emitting
 * buildings with a positive outer radius are gathered once per tick. Each unexplored tile is then
 * kept or dropped based on its distance beyond the nearest light's radius and on whether all its
 * neighbours are hidden.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Models.Tiles.Exploration;
using UnityEngine;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Models.FX {

    public class ShadowTentacleService : IShadowTentacleService {
        private readonly IBuildingService _buildingService;
        private readonly ITileService _tileService;
        private readonly IGraphicsProfilesService _graphicsProfilesService;

        private ISet<Position> _currentPositions = new HashSet<Position>();
        private ISet<Position> _previousPositions = new HashSet<Position>();

        [Inject]
        public ShadowTentacleService(IBuildingService buildingService, ITileService tileService, IGraphicsProfilesService graphicsProfilesService) {
            _buildingService = buildingService;
            _tileService = tileService;
            _graphicsProfilesService = graphicsProfilesService;
        }

        public event ShadowTentacleChangedHandler OnShadowTentacleChanged;

        public void Tick(Tick tick) {
            var tmp = _currentPositions;
            var tmpOld = _previousPositions;
            _previousPositions = tmp;
            _currentPositions = tmpOld;
            _currentPositions.Clear();

            var isChanged = false;

            if (_graphicsProfilesService.EffectiveProfile.ShadowTentacles.Active) {
                isChanged = CalculateCurrentPositions();
            }

            // Removed positions are caught only by the size comparison. An inactive profile
            // empties the set, which reports once if it was non-empty.
            isChanged = isChanged || _previousPositions.Count != _currentPositions.Count;

            if (isChanged) {
                OnShadowTentacleChanged?.Invoke(_currentPositions);
            }
        }

        private bool CalculateCurrentPositions() {
            var lightEmittingBuildings =
                _buildingService.GetBuildingsOfType<IHasLightEmitting>()
                .Where(building => building.Light.OuterRadius > 0)
                .ToArray();

            var isChanged = false;

            foreach (var tile in _tileService.Tiles) {

                if (tile.IsExplored) {
                    continue;
                }

                var isVisible = true;
                var position = tile.Position;

                // With no lights, a tile shows only when at least one neighbour is not hidden.
                if (lightEmittingBuildings.Length == 0) {
                    isVisible = !tile.Exploration.AllNeighboursAreHidden;
                } else {
                    var distance = DistanceToNextLight(position, lightEmittingBuildings);

                    // The distance is measured beyond the light's outer radius. Under 6 hides the
                    // tile, exactly 6 always shows it, and over 6 shows it only if some neighbour
                    // is not hidden. For example, a building 10 away with radius 4 gives 6, so the
                    // tile shows.
                    if (distance < 6) {
                        isVisible = false;
                    } else if (distance > 6) {
                        if (tile.Exploration.AllNeighboursAreHidden) {
                            isVisible = false;
                        }
                    }
                }

                if (isVisible) {
                    // Only positions absent from the previous set mark a change; once set,
                    // short-circuiting skips further lookups.
                    isChanged = isChanged || !_previousPositions.Contains(position);
                    _currentPositions.Add(position);
                }
            }

            return isChanged;
        }

        /// <summary>
        /// Returns the smallest distance from the position to any light's outer edge. It stops at 0
        /// as soon as the position lies within a radius. The caller uses it only when the array is
        /// non-empty.
        /// </summary>
        private static int DistanceToNextLight(Position position, IHasLightEmitting[] lightEmittingBuildings) {
            var distance = int.MaxValue;

            for (int i = 0; i < lightEmittingBuildings.Length; i++) {
                var building = lightEmittingBuildings[i];
                var dist = building.Center.DistanceTo(position) - building.Light.OuterRadius;

                if (dist <= 0) {
                    return 0;
                } else {
                    distance = Mathf.Min(distance, dist);
                }
            }

            return distance;
        }
    }

}
