/*
 * Base for maps that set up a game's starting world. Derived maps override
 * CreateInitialStateAsync, which here credits the configured starting resources and unlocks the
 * first tier. They then call the shared helpers to place tiles, buildings, herds and agents and to
 * explore around the map centre. Services come partly as constructor arguments and partly as
 * Zenject-injected fields; the fields are filled only after the constructor returns, so they
 * cannot be used there. The setup is an IEnumerator whose yields mark step boundaries: a caller
 * can step it through StartAsync, or Start runs it to the end at once.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Util.Logging;
using static RALVALOR.Core.Util.EnumeratorExtensions;

namespace RALVALOR.Core.Maps
{
    using System.Collections;
    using System.Linq;
    using Models.BuildingUpgrades;
    using Models.Agents;
    using Models.Maps;
    using Models.MacroTiles;
    using Models.ResourceStorages;
    using Util.Randomness;
    using Zenject;

    public abstract class Map : IMap
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Map));

        [Inject] private IAnimalService _animalService = null!;
        [Inject] private IBuildingService _buildingService = null!;
        [Inject] protected IResourceAccountService ResourceAccountService = default!;
        [Inject] protected ITileExplorationService TileExplorationService = default!;
        [Inject] protected ITierService TierService = null!;
        [Inject] protected IBuildingUpgradeService BuildingUpgradeService = null!;
        [Inject] protected INightHornService NightHornService = null!;
        [Inject] protected IMacroTileService MacroTileService = null!;
        [Inject] protected IDecorationService DecorationService = null!;

        private readonly IMapShapeService _mapShapeService;

        protected readonly MapConfiguration MapConfiguration;
        protected readonly ITileService TileService;
        protected readonly IAgentService AgentService;

        /// <summary>
        /// Read through the shape service on every access rather than stored, so it reflects
        /// whatever shape that service holds at the time.
        /// </summary>
        public IMapShape MapShape => _mapShapeService.Shape;
        protected Balancing Balancing { get; }

        protected Map(
            MapConfiguration mapConfiguration,
            Balancing balancing,
            IMapShapeService mapShapeService,
            ITileService tileService,
            IAgentService agentService)
        {
            MapConfiguration = mapConfiguration;
            Balancing = balancing;
            _mapShapeService = mapShapeService;
            TileService = tileService;
            AgentService = agentService;
        }

        public void Start()
        {
            // Drives the same sequence StartAsync returns through IterateAll within this call,
            // instead of leaving the stepping to a caller.
            StartAsync().IterateAll();
        }

        public IEnumerator StartAsync()
        {
            return CreateInitialStateAsync();
        }

        /// <summary>
        /// Each yield return null ends one step, so a caller stepping this sees resources credited
        /// before the tier is unlocked; overrides that enumerate this base version get both steps
        /// first.
        /// </summary>
        protected virtual IEnumerator CreateInitialStateAsync()
        {
            ResourceAccountService.Center.Add(MapConfiguration.ResourcesToStartWith);
            yield return null;

            TierService.FindById(TierId.Tier1).Unlock();
            yield return null;
        }

        /// <summary>
        /// Radius around the map centre that bounds the first pool of agent positions in
        /// PlaceAgents; derived maps override it.
        /// </summary>
        protected virtual int DistanceFromFireToPlaceAgents => 2;

        public T PlaceBuilding<T>(Position center, Models.Quadrants.QuadrantId quadrantId = Models.Quadrants.QuadrantId.Center)
            where T : Building
        {
            return _buildingService.PlaceBuilding<T>(center, quadrantId);
        }

        public T PlaceBuildingUnconditionally<T>(Position center, Models.Quadrants.QuadrantId quadrantId = Models.Quadrants.QuadrantId.Center)
            where T : Building
        {
            return _buildingService.PlaceBuildingUnconditionally<T>(center, quadrantId);
        }

        protected void PlaceAgents()
        {
            int numberOfAgents = MapConfiguration.NumberOfAgents;
            int distanceFromCenter = DistanceFromFireToPlaceAgents;
            // The centre itself is left out of the first pool, so no agent spawns on it.
            var remainingPositions = MapShape.Center
                .WithinDistance(distanceFromCenter)
                .Where(position => !position.Equals(MapShape.Center))
                .ToList();
            for (; numberOfAgents > 0; numberOfAgents--)
            {
                // When the pool runs out, only the next ring is loaded, because every closer
                // position was already in an earlier pool. For example, if the first pool holds
                // six positions and ten agents are wanted, six agents take those and the other
                // four come from AtDistance(distance + 1).
                if (remainingPositions.Count == 0)
                {
                    distanceFromCenter++;
                    remainingPositions = MapShape.Center.AtDistance(distanceFromCenter).ToList();
                }

                Position position = remainingPositions.TakeRandomOne();
                CreateAndPlaceAgent(position);
                // Removing the taken position keeps two agents off the same spot.
                remainingPositions.Remove(position);
            }
        }

        protected void PlaceTile(TileType type, TileStyle style, Position position, int numberOfResources, float heightLevel = 0)
        {
            TileService.PlaceTile(type, style, MapConfiguration.Biome, position, numberOfResources, heightLevel);
        }
        
        /// <summary>
        /// Grows one tile type outward at random from a seed position. The Exists check also serves
        /// as a visited set: every call either returns or places a tile, so the recursion ends at
        /// the latest once the shape is full. Each neighbour is entered with chance p, and that
        /// call uses p·factor², e.g. p 0.8 and factor 0.9 give 0.648, then about 0.525, so a factor
        /// below 1 thins the area with distance.
        /// </summary>
        protected void ExpandArea(Position position, TileType type, TileStyle style, float p, float factor)
        {
            if (TileService.Exists(position) || !MapShape.Positions.Contains(position))
                return;

            // Tiles grown this way carry no resources.
            PlaceTile(type, style, position, 0);

            foreach (Position neighbour in position.NeighbouringPositions)
            {
                if (RandomExtensions.Evaluate(p))
                {
                    ExpandArea(neighbour, type, style, p * factor * factor, factor);
                }
            }
        }

        public IHerd<Antelope> PlaceAntelopeHerd(Position position, HerdSize size)
        {
            return _animalService.SpawnAntelopeHerd(position, size);
        }

        public Agent CreateAndPlaceAgent(Position position)
        {
            try
            {
                return AgentService.SpawnAgent(position, Models.Quadrants.QuadrantId.Center);
            }
            finally
            {
                // Commit is in finally, so it runs even when SpawnAgent throws.
                AgentService.Commit();
            }
        }

        protected void ExploreAreaAroundCenter()
        {
            // With ExploreCenterQuadrant set, every position of the centre quadrant is explored
            // first; the radius pass below runs either way, and positions covered by both are
            // passed to Explore twice.
            if (MapConfiguration.ExploreCenterQuadrant)
            {
                foreach (Position position in MapShape.GetQuadrant(Models.Quadrants.QuadrantId.Center).Positions)
                {
                    TileExplorationService.Explore(position);
                }
            }
            foreach (Position position in MapShape.Center.WithinDistance(MapConfiguration.RadiusToExploreAroundCenter))
            {
                // The radius can reach past the map edge, so positions outside the shape are
                // skipped.
                if (!MapShape.Contains(position))
                {
                    continue;
                }
                TileExplorationService.Explore(position);
            }
        }
    }
}
