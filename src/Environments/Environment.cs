/*
 * Builds every per-type view that a subject uses to look at the world, all around one shared
 * pathfinding environment. Each tile-based view receives that one instance for its reachability
 * checks, so the views agree on what the subject can reach. The quadrant, sector and monument
 * views take only their services, and the agents view takes the agent service and the subject. The
 * assigned-building view exists only when the subject is an agent. All views are built once here
 * and exposed through read-only properties.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Environments
{
    public class Environment<T> : IEnvironment<T> where T : ISubject
    {
        public Environment(T subject, ITileService tileService, IMapShapeService mapShapeService, IBuildingService buildingService, Modifiers modifiers, IFireLightClusterService fireLightClusterService, IWaterService waterService, IAgentService agentService, ISectorService sectorService, ISectorExplorationService sectorExplorationService, IMonumentService monumentService, IQuadrantService quadrantService)
        {
            // This must be created before the views below, which read this property. Moving it
            // lower would hand them null.
            Pathfinding = new PathfindingEnvironment<T>(subject, tileService, modifiers, fireLightClusterService, waterService);
            Quadrants = new QuadrantEnvironment(mapShapeService, quadrantService);

            Buildings = new BuildingsEnvironment<T>(Pathfinding, subject, tileService, buildingService);
            // For any other subject type, AssignedBuildings stays null, so callers must check it
            // before use.
            if (subject is Agent agent)
            {
                AssignedBuildings = new AssignedBuildingEnvironment(Pathfinding, agent, tileService, buildingService);
            }
            Animals = new AnimalsEnvironment<T>(Pathfinding, subject, tileService);
            Forest = new ForestEnvironment<T>(Pathfinding, subject, tileService);
            Mushrooms = new MushroomsEnvironment<T>(Pathfinding, subject, tileService);
            Toads = new ToadsEnvironment<T>(Pathfinding, subject, tileService);
            Poppies = new PoppiesEnvironment<T>(Pathfinding, subject, tileService);
            Rocks = new RocksEnvironment<T>(Pathfinding, subject, tileService);
            Tiles = new TilesEnvironment<T>(Pathfinding, subject, tileService);
            Water = new TileWaterEnvironment<T>(Pathfinding, subject, tileService);
            CopperOre = new CopperOreEnvironment<T>(Pathfinding, subject, tileService);
            Ruins = new RuinsEnvironment<T>(Pathfinding, subject, tileService);
            Agents = new AgentsEnvironment(agentService, subject);
            // The sector view uses the tile service but not the subject.
            Sectors = new SectorEnvironment(sectorService, sectorExplorationService, tileService);
            LocustHives = new LocustHivesEnvironment<T>(Pathfinding, subject, tileService);
            Monument = new MonumentEnvironment(buildingService, monumentService);
        }

        /// <summary>
        /// This is the same instance that every tile-based view here was given.
        /// </summary>
        public IPathfindingEnvironment Pathfinding { get; }

        public IQuadrantEnvironment Quadrants { get; }

        public ISectorEnvironment Sectors { get; }

        public ITypeEnvironment<IBuilding, T> Buildings { get; }

        /// <summary>
        /// Typed to Agent rather than T because this view reads the agent's assigned building.
        /// </summary>
        public ITypeEnvironment<IBuilding, Agent> AssignedBuildings { get; }

        public ITypeEnvironment<IAnimal, T> Animals { get; }

        public ITypeEnvironment<ITrees, T> Forest { get; }

        public ITypeEnvironment<IMushrooms, T> Mushrooms { get; }

        public ITypeEnvironment<IToads, T> Toads { get; }

        public ITypeEnvironment<IPoppies, T> Poppies { get; }

        public ITypeEnvironment<IRocks, T> Rocks { get; }

        public ITypeEnvironment<ICopperOre, T> CopperOre { get; }

        public ITypeEnvironment<IRelic, T> Ruins { get; }

        /// <summary>
        /// Exposed as the concrete TilesEnvironment rather than an interface, unlike the other
        /// tile-based views.
        /// </summary>
        public TilesEnvironment<T> Tiles { get; }

        public ITypeEnvironment<ITileWater, T> Water { get; }

        /// <summary>
        /// Not restricted or path-checked, since it queries the agent service directly by position.
        /// </summary>
        public AgentsEnvironment Agents { get; }

        public ITypeEnvironment<ILocustHive, T> LocustHives { get; }

        public IMonumentEnvironment Monument { get; }
    }
}
