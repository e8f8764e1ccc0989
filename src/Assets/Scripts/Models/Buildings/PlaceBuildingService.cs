/*
 * Runs interactive building placement. Initiate creates a preview building in the current quadrant
 * and marks every map tile with a placement status. The subscriptions made in Initialize keep
 * those marks, the resource check and the hovered-position check current as resources, hovering,
 * trees, exploration, placed buildings and hives change. Every handler does nothing while no
 * preview exists. Place and PlaceAndContinue hand a fresh copy of the preview to the building
 * service and subtract costs from the preview's quadrant account. Place and Abort drop the preview
 * and hide all tile marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings {
    public class PlaceBuildingService : IPlaceBuildingService, IInitializable {
        private readonly IBuildingFactory _buildingFactory;
        private readonly IBuildingService _buildingService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IPositionService _positionService;
        private readonly ITileService _tileService;
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IMapShapeService _mapShapeService;
        private readonly IBuildingToPlaceService _buildingToPlaceService;
        private readonly ICurrentQuadrantService _currentQuadrantService;
        private readonly ILocustHiveService _locustHiveService;

        public event PositionChangedHandler OnPositionChanged;
        public event StatusChangedHandler OnStatusChanged;
        public event PlacementOngoingChangedHandler OnPlacementOngoingChanged;

        [Inject]
        public PlaceBuildingService(
            IBuildingFactory buildingFactory,
            IBuildingService buildingService,
            IResourceAccountService resourceAccountService,
            IPositionService positionService,
            ITileService tileService,
            ITileExplorationService tileExplorationService,
            IMapShapeService mapShapeService,
            IBuildingToPlaceService buildingToPlaceService,
            ICurrentQuadrantService currentQuadrantService,
            ILocustHiveService locustHiveService
        ) {
            _buildingFactory = buildingFactory;
            _buildingService = buildingService;
            _resourceAccountService = resourceAccountService;
            _positionService = positionService;
            _tileService = tileService;
            _tileExplorationService = tileExplorationService;
            _mapShapeService = mapShapeService;
            _buildingToPlaceService = buildingToPlaceService;
            _currentQuadrantService = currentQuadrantService;
            _locustHiveService = locustHiveService;
        }

        public void Initialize() {
            // A change in any account triggers a recheck, but ResourceAccountChanged only reads
            // the account of the preview's quadrant.
            _resourceAccountService.Accounts
                .Select(resourceStorage => resourceStorage.OnChangedAsObservable())
                .Merge()
                .Where(_ => BuildingToPlace != null)
                .Subscribe(_ => ResourceAccountChanged())
                .AddToScene();
            
            _positionService.OnPositionHoveredAsObservable()
                .Where(_ => BuildingToPlace != null)
                .Subscribe(HoveredPositionChanged)
                .AddToScene();
            
            // Tiles are gathered only once all tiles are placed, and only tiles whose trees are
            // not NoGrowthResources are watched. Each tree change re-marks just the tile it came
            // from.
            _tileService.OnAllTilesPlacedAsObservable()
                .SelectMany(_ => _tileService.Tiles)
                .Where(tile => tile.Resources.Trees is not NoGrowthResources<Tree>)
                .Select(tile => tile.Resources.Trees.OnResourcesChangedAsObservable()
                    .Select(_ => tile)
                )
                .Merge()
                .Where(_ => BuildingToPlace != null)
                .Subscribe(tile => TileChanged(tile))
                .AddToScene();
            
            // Only transitions into Explored or Visible re-mark the tile; other exploration
            // changes are ignored.
            _tileExplorationService.OnPositionExploredAsObservable()
                .Where(_ => BuildingToPlace != null)
                .Where(tuple => tuple.To is TileExplorationStatus.Explored or TileExplorationStatus.Visible)
                .Select(tuple => _tileService.Get(tuple.Position))
                .Subscribe(tile => TileChanged(tile))
                .AddToScene();
            
            _buildingService.OnBuildingPlacedAsObservable()
                .Subscribe(BuildingPlaced)
                .AddToScene();
            
            // Both a spawned hive and a destroyed one re-mark every tile the hive covers. The
            // destroyed stream yields a tuple whose first item is the hive.
            _locustHiveService.OnHiveSpawnedAsObservable()
                .Merge(
                    _locustHiveService.OnAnyHiveDestroyedAsObservable().Select(tuple => tuple.Item1)
                )
                .Where(_ => BuildingToPlace != null)
                .Subscribe(hive => {
                    foreach (Position position in hive.Positions) {
                        var tile = _tileService.Get(position);
                        TileChanged(tile);
                    }
                })
                .AddToScene();
        }

        public IBuilding BuildingToPlace { get; private set; }
        
        /// <summary>
        /// The preview must be set before InitializeAllTiles, because TileChanged reads its
        /// quadrant and footprint. Both flags are cleared first, then recomputed by the two refresh
        /// calls. The event fires last, so listeners see the finished state.
        /// </summary>
        public void Initiate(BuildingType buildingType) {
            BuildingToPlace = _buildingFactory.Create(buildingType, _currentQuadrantService.CurrentQuadrantId);

            HasEnoughResourcesToPlace = false;
            CanBePlacedAtHoveredPosition = false;
            
            InitializeAllTiles();
            ResourceAccountChanged();
            HoveredPositionChanged(_positionService.HoveredPosition);
            
            OnPlacementOngoingChanged?.Invoke(true);
        }

        /// <summary>
        /// CanBePlacedNow also checks the type-level rule from the building-to-place service, not
        /// only position and resources.
        /// </summary>
        public void Place() {
            if (!CanBePlacedNow) {
                return;
            }

            PlaceBuildingAndSubtractCosts();

            BuildingToPlace = null;
            ResetAllTiles();
            
            OnPlacementOngoingChanged?.Invoke(false);
        }

        /// <summary>
        /// Unlike Place, this keeps placement going with a new preview of the same type and
        /// quadrant, if the type is still under its limit. Otherwise it falls back to Abort.
        /// </summary>
        public void PlaceAndContinue() {
            if (!CanBePlacedNow) {
                return;
            }

            PlaceBuildingAndSubtractCosts();
            
            // If the preview was cleared while the building was being placed, there is nothing to
            // continue.
            if (BuildingToPlace == null) {
                return;
            }
            
            if (_buildingToPlaceService.FindByType(BuildingToPlace.Type).NotAtLimit) {
                // The new preview starts without the old center. HoveredPositionChanged below sets
                // its center and redraws its footprint.
                BuildingToPlace = _buildingFactory.Create(
                    BuildingToPlace.Type,
                    BuildingToPlace.QuadrantId
                );
                ResourceAccountChanged();
                HoveredPositionChanged(_positionService.HoveredPosition);
            } else {
                Abort();
            }
        }

        /// <summary>
        /// Costs is read before PlaceBuilding. The amount removed is therefore the one
        /// HasEnoughResourcesToPlace was checked against, even if placing changes what FindByType
        /// returns.
        /// </summary>
        private void PlaceBuildingAndSubtractCosts() {
            var quadrantId = BuildingToPlace.QuadrantId;
            var costs = Costs;

            _buildingService.PlaceBuilding(CreateCopyOfBuildingToPlace(), false);
            _resourceAccountService.GetAccount(quadrantId).Remove(costs);
        }

        /// <summary>
        /// The preview instance stays with this service. Only its type, quadrant and center are
        /// carried over to the building that is actually placed.
        /// </summary>
        private IBuilding CreateCopyOfBuildingToPlace() {
            var newBuilding = _buildingFactory.Create(BuildingToPlace.Type, BuildingToPlace.QuadrantId);
            newBuilding.Center = BuildingToPlace.Center;
            return newBuilding;
        }

        public void Abort() {
            BuildingToPlace = null;
            
            ResetAllTiles();

            OnPlacementOngoingChanged?.Invoke(false);
        }

        /// <summary>
        /// The refund goes to the building's own quadrant account and does not depend on any
        /// placement in progress.
        /// </summary>
        public void Refund(IBuilding building) {
            var account = _resourceAccountService.GetAccount(building.QuadrantId);
            var refund = _buildingToPlaceService.FindByType(building.Type).Refund;
            account.Add(refund);
        }

        public bool PlacementOngoing => BuildingToPlace != null;

        public bool CanBePlaced => PlacementOngoing && CanBePlacedAtHoveredPosition && HasEnoughResourcesToPlace;

        // A building is placed only where and when the game allows it: its requirements, limit and act, its position and its costs.
        private bool CanBePlacedNow => CanBePlaced && _buildingToPlaceService.FindByType(BuildingToPlace.Type).CanBePlaced;
        
        public bool CanBePlacedAtHoveredPosition { get; private set; }
        
        public bool HasEnoughResourcesToPlace { get; private set; }

        private IResources Costs => _buildingToPlaceService.FindByType(BuildingToPlace.Type).Costs;

        private void ResourceAccountChanged() {
            // The check uses the quadrant the preview was created in, not whichever quadrant is
            // current now.
            HasEnoughResourcesToPlace = _resourceAccountService.GetAccount(BuildingToPlace.QuadrantId).CanRemove(Costs);
            OnStatusChanged?.Invoke();
        }
        
        /// <summary>
        /// Two passes are needed. The first re-marks the tiles under the old center without
        /// highlight, so they lose their highlight. The second moves the center and re-marks the
        /// new footprint with highlight. Footprint positions off the map are skipped in both
        /// passes.
        /// </summary>
        private void HoveredPositionChanged(Position position) {
            BuildingToPlace.Positions
                .Where(_tileService.Exists)
                .Select(_tileService.Get)
                .ForEach(tile => TileChanged(tile, takeBuildingPositionsIntoAccount: false));
            
            BuildingToPlace.Center = position;
            
            BuildingToPlace.Positions
                .Where(_tileService.Exists)
                .Select(_tileService.Get)
                .ForEach(tile => TileChanged(tile));

            // Every footprint position must exist and be placeable. If even one position of the
            // footprint lies off the map, the result is false.
            CanBePlacedAtHoveredPosition = BuildingToPlace.Positions.All(p => _tileService.Exists(p) && CanBePlacedAt(_tileService.Get(p)));

            OnPositionChanged?.Invoke(position);
            OnStatusChanged?.Invoke();
        }

        /// <summary>
        /// A newly placed building changes occupancy on its own tiles and exploration on the tiles
        /// it reveals, so both sets are re-marked.
        /// </summary>
        private void BuildingPlaced(IBuilding building) {
            if (BuildingToPlace == null) {
                return;
            }
            
            building.Positions
                .Select(_tileService.Get)
                .ForEach(tile => TileChanged(tile));

            building.ExploredPositions
                .Select(_tileService.Get)
                .ForEach(tile => TileChanged(tile));
        }
        
        /// <summary>
        /// Called only while a preview exists, since TileChanged needs it. Tiles are taken from the
        /// map shape, not from the tile collection.
        /// </summary>
        private void InitializeAllTiles() {
            foreach (Position position in _mapShapeService.Shape.Positions) {
                var tile = _tileService.Get(position);
                TileChanged(tile);
            }
        }

        /// <summary>
        /// Runs after the preview is cleared, so it sets Hide directly instead of going through
        /// TileChanged.
        /// </summary>
        private void ResetAllTiles() {
            foreach (Position position in _mapShapeService.Shape.Positions) {
                var tile = _tileService.Get(position);
                tile.BuildingCanBePlaced.Toggle(BuildingCanBePlacedStatus.Hide);
            }
        }

        /// <summary>
        /// Tiles outside the preview's quadrant are hidden. Otherwise the status comes from two
        /// flags: whether the tile is placeable, and whether it lies under the footprint. For
        /// example, a placeable tile outside the footprint gives CanBePlaced. A non-placeable tile
        /// under the footprint gives CannotBePlacedHighlight. Passing false for the second flag
        /// drops the highlight.
        /// </summary>
        private void TileChanged(ITile tile, bool takeBuildingPositionsIntoAccount = true) {
            var status = tile.QuadrantId != BuildingToPlace.QuadrantId
                ? BuildingCanBePlacedStatus.Hide
                : (CanBePlacedAt(tile), takeBuildingPositionsIntoAccount && BuildingToPlace.Contains(tile.Position)) switch {
                    (true, true) => BuildingCanBePlacedStatus.CanBePlacedHighlight,
                    (true, false) => BuildingCanBePlacedStatus.CanBePlaced,
                    (false, true) => BuildingCanBePlacedStatus.CannotBePlacedHighlight,
                    (false, false) => BuildingCanBePlacedStatus.CannotBePlaced,
                };

            // For types that always highlight, every placeable tile is shown highlighted, inside
            // the footprint or not.
            if (BuildingToPlace.Type.AlwaysHighlightBuildingCanBePlacePositions() && status == BuildingCanBePlacedStatus.CanBePlaced) {
                status = BuildingCanBePlacedStatus.CanBePlacedHighlight;
            }
            
            tile.BuildingCanBePlaced.Toggle(status);
        }

        /// <summary>
        /// The type decides placeability. It gets a lookup that, for a given building type, returns
        /// the area positions of all placed buildings of that type that have a building area.
        /// </summary>
        private bool CanBePlacedAt(ITile tile) {
            if (tile.QuadrantId != BuildingToPlace.QuadrantId) {
                return false;
            }
            
            return BuildingToPlace.Type.CanBePlacedAt(tile, type =>
                _buildingService.GetBuildingsOfType<IHasBuildingArea>()
                    .Where(building => building.Type == type)
                    .SelectMany(building => building.Area.Positions)
            );
        }
    }
}
