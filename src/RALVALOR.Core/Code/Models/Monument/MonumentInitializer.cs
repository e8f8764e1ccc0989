using System;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Monument {
    public class MonumentInitializer : IInitializable{
        
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentInitializer));
        private readonly IBuildingService _buildingService;
        private readonly IDisasterService _disasterService;
        private readonly ITileService _tileService;
        private readonly IMonumentService _monumentService;
        private readonly ITheFireService _theFireService;
        private readonly Balancings.Monument.IMonumentBalancing _balancing;

        public MonumentInitializer(IBuildingService buildingService, IDisasterService disasterService, ITileService tileService, Balancing balancing, IMonumentService monumentService, ITheFireService theFireService) {
            _buildingService = buildingService;
            _disasterService = disasterService;
            _tileService = tileService;
            _monumentService = monumentService;
            _theFireService = theFireService;
            _balancing = balancing.Monument;
        }


        public void Initialize() {
            _disasterService.OnDisasterTriggeredAsObservable()
                .Where(disaster => disaster.DisasterType == DisasterType.Cataclysm)
                .Subscribe(_ => OnCataclysmDisasterStarted())
                .AddToScene();
        }

        private void OnCataclysmDisasterStarted() {
            Position position = FindMonumentPosition();
            Logger.LogInfo($"Placing monument at {position}.");
            _monumentService.Create(position);
        }
        
        private Position FindMonumentPosition() {
            var firePositions = _theFireService.TheFire.Center.AtDistance(_balancing.DistanceFromFire).ToList();
            var stockpilePositions = _buildingService.GetBuildingsOfType<Models.Buildings.Types.Stockpile>().First().Center
                .AtDistance(_balancing.DistanceFromStockpile).ToList();

            if (!stockpilePositions.Any()) {
                throw new Exception("No positions found for the stockpile, meaning the stockpile is not placed. Panic!");
            }
            
            /* Generate the intersection between the positions near the fire and the stockpile. This will           
             * give us a set of positions that not only are near the fire but also near the stockpile.
             */ 
            var potentialPositions = firePositions.Intersect(stockpilePositions).ToList();
            Logger.LogDebug($"Found {potentialPositions.Count} possible positions for the monument.");
            
            // Try to find a position closest to the granary. This is just an optimization,
            // but will lead to a more balanced placement of the monument.
            var granaryPosition = _buildingService.GetBuildingsOfType<Models.Buildings.Types.Granary>().First().Center;
            var sortedPositions = potentialPositions.OrderBy(position => position.DistanceTo(granaryPosition)).ToList();
            
            var bestPosition = sortedPositions.First();
            while (sortedPositions.Any()) {
                var position = sortedPositions.First();
                var tile = _tileService.Get(position);
                if (EvaluateTile(tile)) {
                    return position;
                }
                sortedPositions.RemoveAt(0);
            }
            
            Logger.LogDebug("No unblocked positions found for the monument.");
            
            // As a last resort, we will search in growing rings around the best
            // position for the closest position that is unblocked.
            int maxAttempts = 10;
            for (int i = 0; i < maxAttempts; i++) { 
                foreach (var position in bestPosition.AtDistance(i + 1)) {
                    var tile = _tileService.Get(position);
                    if (EvaluateTile(tile)) {
                        return position;
                    }
                }
            }
            
            Logger.LogDebug($"No unblocked positions found for the monument within {maxAttempts} attempts.");
            
            // As the absolutely absolute last resort, we will just return the first
            // best position from above.
            return bestPosition;
        }

        private bool EvaluateTile(ITile tile) {
            return tile.Position.WithinDistance(_balancing.Altar.HoleRadius + 1).Select(_tileService.Get).All(IsTileValid);
        }
        
        private static bool IsTileValid(ITile tile) {
            return tile.Building.IsEmpty && tile.Type is TileType.Forest or TileType.Plain;
        }

    }
}
