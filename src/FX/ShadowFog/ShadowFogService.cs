/*
 * Tracks which explored tiles have no light and reports that set whenever it changes. Each tick
 * swaps the current and previous sets and clears the new current set. When the shadow fog profile
 * is active, it then refills the set from all tiles, skipping those in the monument's extended
 * positions. The change event fires if a new position appeared or the size differs.
 */
using System.Collections.Generic;
using Zenject;
using RALVALOR.Core.Util;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.Collections;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Time;
using RALVALOR.Core.Models.Monument;

namespace RALVALOR.Core.Models.FX {

    public class ShadowFogService : IShadowFogService {
        private readonly ITileService _tileService;
        private readonly IGraphicsProfilesService _graphicsProfilesService;
        private readonly Monument.IMonumentService _monumentService;

        /// <summary>
        /// The same two sets are swapped every tick, not reallocated. A set handed to listeners is
        /// therefore cleared and refilled two ticks later.
        /// </summary>
        private ISet<Position> _currentPositions = new HashSet<Position>();
        private ISet<Position> _previousPositions = new HashSet<Position>();

        [Inject]
        public ShadowFogService(ITileService tileService, IGraphicsProfilesService graphicsProfilesService, Monument.IMonumentService monumentService) {
            _tileService = tileService;
            _graphicsProfilesService = graphicsProfilesService;
            _monumentService = monumentService;
        }

        public event ShadowFogChangedHandler OnShadowFogChanged;

        public void Tick(Tick tick) {
            var tmp = _currentPositions;
            var tmpOld = _previousPositions;
            _previousPositions = tmp;
            _currentPositions = tmpOld;
            _currentPositions.Clear();

            var isChanged = false;

            if (_graphicsProfilesService.EffectiveProfile.ShadowFog.Active) {
                isChanged = UpdateCurrentPositions();
            }

            // Only additions are detected position by position, so removals show up as a size
            // change: previous {A,B} and current {A} gives 2 != 1. An inactive profile leaves the
            // set empty, so switching it off reports one empty set.
            isChanged = isChanged || _previousPositions.Count != _currentPositions.Count;

            if (isChanged) {
                OnShadowFogChanged?.Invoke(_currentPositions);
            }
        }

        private bool UpdateCurrentPositions() {
            var isChanged = false;

            foreach (var tile in _tileService.Tiles) {

                if (tile.IsExplored && tile.Lightable.LightIntensity <= 0) {
                    if (_monumentService.Monument.IsPresent && _monumentService.Monument.Value.Positions.ExtendedPositions.Contains(tile.Position)) {
                        continue;
                    }

                    isChanged = isChanged || !_previousPositions.Contains(tile.Position);
                    _currentPositions.Add(tile.Position);
                }
            }
            return isChanged;
        }
    }
}
