/*
 * Owns one Quadrant model per quadrant of the map shape and wires each one into the rest of the
 * game. Initialize creates the models, with only the center starting Unlocked. It then hooks the
 * non-unlocked quadrants to their exploration rate, center resources, outpost caravan arrivals,
 * everyone's status changes and agent moves. It also registers resource tiles once all tiles are
 * placed and forwards newly explored resource tiles for discovery. Quadrants receive callbacks
 * into this service for paying from the center account, pricing the next unlock and spawning
 * agents. Load expects Initialize to have created the quadrants already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Collections;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Quadrants
{
    public class QuadrantService : IInitializable, IPersistenceService, IQuadrantService
    {
        private readonly Balancing _balancing;
        private readonly IQuadrantRepository _repository;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly IMapShapeService _mapShapeService;
        private readonly ICaravanService _caravanService;
        private readonly ITileExplorationService _tileExplorationService;
        private readonly ITileService _tileService;
        private readonly ITickService _tickService;
        private readonly Modifiers _modifiers;
        private readonly IAgentService _agentService;
        private readonly IBuildingService _buildingService;
        /// <summary>
        /// Filled only by Create. Indexing with an id that is not in the map shape throws
        /// KeyNotFoundException, and this covers GetQuadrant, Load and tile discovery.
        /// </summary>
        private readonly IDictionary<QuadrantId, Quadrant> _quadrants = new Dictionary<QuadrantId, Quadrant>();

        [Inject]
        public QuadrantService(
            Balancing balancing,
            IQuadrantRepository repository,
            IResourceAccountService resourceAccountService,
            ISectorExplorationService sectorExplorationService,
            IMapShapeService mapShapeService,
            ICaravanService caravanService,
            ITileExplorationService tileExplorationService,
            ITileService tileService,
            ITickService tickService,
            Modifiers modifiers,
            IAgentService agentService,
            IBuildingService buildingService
        )
        {
            _balancing = balancing;
            _repository = repository;
            _resourceAccountService = resourceAccountService;
            _sectorExplorationService = sectorExplorationService;
            _mapShapeService = mapShapeService;
            _caravanService = caravanService;
            _tileExplorationService = tileExplorationService;
            _tileService = tileService;
            _modifiers = modifiers;
            _agentService = agentService;
            _buildingService = buildingService;
            _tickService = tickService;
        }

        public void Initialize()
        {
            // Creation has to come first, because InitializeQuadrants and both subscriptions below
            // index into _quadrants.
            _mapShapeService.Shape.Quadrants.ForEach(id => Create(id, id == QuadrantId.Center ? QuadrantStatus.Unlocked : QuadrantStatus.Locked));

            InitializeQuadrants();

            // Resource tiles are registered only after every tile is placed, because
            // LoadResourcesInQuadrants calls _tileService.Get for each position of each quadrant.
            _tileService.OnAllTilesPlacedAsObservable()
                .Subscribe(_ => LoadResourcesInQuadrants())
                .AddToScene();

            // Only transitions into Explored or Visible count. The tile's type then decides
            // whether it is tracked and which resource its owning quadrant may discover.
            _tileExplorationService.OnPositionExploredAsObservable()
                .Where(tuple => tuple.To is TileExplorationStatus.Explored or TileExplorationStatus.Visible)
                .Select(tuple => _tileService.Get(tuple.Position))
                .Subscribe(tile =>
                {
                    if (tile.Type.IsIncludedInQuadrantResourceInfo())
                    {
                        _quadrants[tile.QuadrantId].AttemptDiscoverResource(tile.Type.GetAssociatedResource());
                    }
                })
                .AddToScene();
        }

        public void Save()
        {
            // Clearing first leaves the repository holding exactly the current quadrants, with no
            // stale DTOs.
            _repository.RemoveAll();

            _quadrants.Values.ForEach(quadrant => _repository.Save(quadrant.ToDto()));
        }

        public void Load()
        {
            // Saved state is applied onto existing models, so every saved id must already exist in
            // _quadrants.
            _repository.FindAll().ForEach(dto => _quadrants[dto.Id].LoadFromDto(dto));
        }

        public IQuadrant GetQuadrant(QuadrantId id) => _quadrants[id];

        public IEnumerable<IQuadrant> Quadrants => _quadrants.Values;

        public IEnumerable<IQuadrant> UnlockedQuadrants => _quadrants.Values.Where(q => q.Status == QuadrantStatus.Unlocked);

        private IEnumerable<IQuadrant> NotLockedQuadrants => _quadrants.Values.Where(q => q.Status != QuadrantStatus.Locked);

        private void Create(QuadrantId id, QuadrantStatus status)
        {
            // Costs are paid from the center account through the delegates. The unlock cost is
            // passed as a function, so it is computed when asked, from the current number of
            // non-locked quadrants.
            var quadrant = new Quadrant(
                id,
                _balancing.Quadrants.ResourcesForOutpostCaravan,
                CalculateCurrentQuadrantUnlockInfluenceCost,
                _balancing.Quadrants.ExplorationRateToSendCaravan,
                status,
                resources => _resourceAccountService.Center.Remove(resources),
                amount => _resourceAccountService.Center.Remove(ResourceType.Influence, amount),
                _tickService.Tick,
                _modifiers.Quadrants,
                () => SpawnAgent(id),
                () => _agentService.AgentsInQuadrant(id)
            );

            _quadrants[id] = quadrant;

            // Only outpost quadrants reveal sectors of their adjacent quadrants when they become
            // unlocked.
            if (id.IsOutpostQuadrant())
            {
                SetupAdjacentQuadrantSectorExploration(quadrant);
            }
        }

        private void SpawnAgent(QuadrantId quadrantId)
        {
            // Outpost quadrants spawn near the first OutpostFire the building service returns, and
            // every other quadrant spawns near the first TheFire.
            Building validSpawnBuilding = quadrantId.IsOutpostQuadrant()
                ? _buildingService.GetBuildingsOfType<OutpostFire>().FirstOrDefault()
                : _buildingService.GetBuildingsOfType<TheFire>().FirstOrDefault();
            // With no such building, the agent appears at the quadrant's shape center. Otherwise
            // it picks a random position at ImmigrationSpawnRadius from the building's center.
            var position = validSpawnBuilding == null
                ? _mapShapeService.Shape.GetQuadrant(quadrantId).Center
                : validSpawnBuilding.Center.AtDistance(_balancing.Quadrants.ImmigrationSpawnRadius).TakeRandomOne();

            _agentService.SpawnAgent(position, quadrantId);
        }

        private void SetupAdjacentQuadrantSectorExploration(IQuadrant quadrant)
        {
            // Setup of adjacent quadrant sectors when quadrant is unlocked
            quadrant.OnStatusChangedAsObservable()
                .Where(q => q.Status == QuadrantStatus.Unlocked)
                .Subscribe(_ =>
                {
                    var unlockedSectorsOnSetup = _modifiers.Quadrants.AdjacentQuadrantSectorsRevealedOnOutpostSetup;
                    // A modifier of zero or less reveals nothing, and no adjacent quadrant is
                    // touched.
                    if (unlockedSectorsOnSetup <= 0)
                    {
                        return;
                    }

                    var adjacentQuadrants = quadrant.Id.GetAdjacentOutpostQuadrants();
                    foreach (var adjacentQuadrant in adjacentQuadrants)
                    {
                        _sectorExplorationService.Explore(adjacentQuadrant, unlockedSectorsOnSetup);
                    }
                })
                .AddToScene();
        }

        /// <summary>
        /// Example: costs [10, 25] with two non-locked quadrants gives index 1 and cost 25, and a
        /// multiplier of 0.9 gives 22.5, floored to 22. With five non-locked quadrants, index 4 is
        /// past the end, so the last entry, 25, is used.
        /// </summary>
        private int CalculateCurrentQuadrantUnlockInfluenceCost()
        {
            // Counts every status except Locked, so Destroyed and Abandoned quadrants also raise
            // the price.
            var notLockedQuadrantsCount = NotLockedQuadrants.Count();
            if (notLockedQuadrantsCount == 0)
            {
                // Guards the index against becoming -1. The center is created Unlocked, so the
                // count starts at one.
                throw new Exception($"This shouldn't be reached, but is here for safety. If you see this exception, please call an exorcist. Demons have taken over your computer.");
            }
            var index = notLockedQuadrantsCount - 1;
            var costs = _balancing.Quadrants.InfluenceToSendOutpostCaravanCosts;
            var cost =  index >= costs.Length ? costs[^1] : costs[index];
            var costWithModifier = cost * _modifiers.Quadrants.InfluenceCostMultiplier;
            return Mathf.FloorToInt(costWithModifier);
        }

        private void LoadResourcesInQuadrants()
        {
            _quadrants.Values.ForEach(quadrant =>
            {
                var quadrantId = quadrant.Id;

                // Positions whose tile type is not part of the resource info are dropped. The rest
                // are sorted by GetQuadrantResourceInfoOrder before the quadrant receives them.
                var discoverableTiles =
                    _mapShapeService.Shape.GetQuadrant(quadrantId).Positions.Select(position =>
                            _tileService.Get(position)).Where(tile => tile.Type.IsIncludedInQuadrantResourceInfo())
                        .OrderBy(tile => tile.Type.GetQuadrantResourceInfoOrder());

                quadrant.RegisterResourceTilesWithDiscoverableResources(discoverableTiles);
            });
        }

        private void InitializeQuadrants()
        {
            // A single stream merging the status changes of all quadrants, shared with each
            // quadrant set up below.
            var quadrantUnlocked = _quadrants.Select(kvp => kvp.Value).Select(q => q.OnStatusChangedAsObservable()).Merge();
            
            // Only quadrants that are not Unlocked at startup are wired up; with the statuses set
            // in Initialize, that is every quadrant except the center.
            _quadrants
                .Select(kvp => kvp.Value)
                .Where(quadrant => quadrant.Status != QuadrantStatus.Unlocked)
                .ForEach(quadrant =>
                {
                    // Emits when an outpost caravan whose destination is this quadrant arrives.
                    var caravanAtQuadrant = _caravanService.Caravans
                        .Observe(c => c.OnArrivedAtDestinationAsObservable())
                        .Where(c => c.Type == CaravanType.Outpost && c.Destination == quadrant.Id);
                    
                    // StartWith emits at once, so the quadrant evaluates its agents straight away
                    // instead of waiting for the first agent to change quadrant.
                    var agentChanged = _agentService.OnAgentQuadrantIdChangedAsObservable().AsUnitObservable().StartWith(Unit.Default);
                    
                    var cd = quadrant.Initialize(
                        _sectorExplorationService.OnExplorationRateChangedAsObservable(quadrant.Id),
                        _resourceAccountService.Center.OnChangedAsObservable(),
                        caravanAtQuadrant,
                        quadrantUnlocked,
                        agentChanged
                    );
                    
                    // The disposables returned by Quadrant.Initialize are tied to the scene's
                    // lifetime.
                    cd.AddToScene();
                });
        }
        
    }
}
