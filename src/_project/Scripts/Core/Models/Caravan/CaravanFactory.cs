/*
 * Builds outpost and trade caravans, either new with the next id from the repository or rebuilt
 * from a saved DTO. Both paths go through one private builder per type. Each builder fills a fresh
 * resource storage, creates a torch from balancing plus modifiers, constructs the caravan and
 * binds its behaviour tree to a context built from the injected services. Rebuilding from a DTO
 * also restores agent links, the trade in progress, the status and the behaviour step after
 * construction, because the constructor always starts a caravan in Preparing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Serialization.Types;
using RALVALOR.Core.Util.Zenject;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Caravan
{
    public class CaravanFactory : ICaravanFactory
    {
        private readonly IMapShapeService _mapShapeService;
        private readonly Balancings.Balancing _balancing;
        private readonly Balancings.Modifiers _modifiers;
        private readonly Behaviours _behaviours;
        private readonly ITileService _tileService;
        private readonly IBuildingService _buildingService;
        private readonly IFireLightClusterService _fireLightClusterService;
        private readonly IWaterService _waterService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IAgentService _agentService;
        private readonly ICaravanRepository _caravanRepository;
        private readonly ISectorService _sectorService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly Monument.IMonumentService _monumentService;
        
        /// <summary>
        /// Read through Value only when a caravan's context is built, not in the constructor.
        /// </summary>
        private readonly ILazyInject<IQuadrantService> _quadrantService;

        [Inject]
        public CaravanFactory(
            IMapShapeService mapShapeService,
            Balancings.Balancing balancing,
            Balancings.Modifiers modifiers,
            Behaviours behaviours,
            ITileService tileService,
            IBuildingService buildingService,
            IFireLightClusterService fireLightClusterService,
            IWaterService waterService,
            IResourceAccountService resourceAccountService,
            IAgentService agentService,
            ICaravanRepository caravanRepository,
            ISectorService sectorService,
            ISectorExplorationService sectorExplorationService,
            Monument.IMonumentService monumentService,
            ILazyInject<IQuadrantService> quadrantService
        )
        {
            _mapShapeService = mapShapeService;
            _balancing = balancing;
            _modifiers = modifiers;
            _behaviours = behaviours;
            _tileService = tileService;
            _buildingService = buildingService;
            _fireLightClusterService = fireLightClusterService;
            _waterService = waterService;
            _resourceAccountService = resourceAccountService;
            _agentService = agentService;
            _caravanRepository = caravanRepository;
            _sectorService = sectorService;
            _sectorExplorationService = sectorExplorationService;
            _monumentService = monumentService;
            _quadrantService = quadrantService;
        }

        public ICaravan NewCaravan(CaravanType type, Position startPosition, QuadrantId from, QuadrantId to,
            IList<Agent> agents, IResources resources)
        {
            // Each id comes from a post-increment, so the caravan gets the current NextId and the
            // repository moves on: with NextId 5 the caravan gets 5 and NextId becomes 6. Trade
            // caravans ignore to and agents. New caravans start with no movement and a new ox. Any
            // other type throws ArgumentOutOfRangeException.
            return type switch
            {
                CaravanType.Outpost => NewOutpostCaravan(
                    _caravanRepository.NextId++,
                    startPosition,
                    null,
                    new Ox(),
                    from,
                    to,
                    agents,
                    resources
                ),
                CaravanType.Trade => NewTradeCaravan(
                    _caravanRepository.NextId++,
                    startPosition,
                    null,
                    new Ox(),
                    from,
                    resources
                ),
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        public ICaravan NewCaravan(CaravanDto dto)
        {
            var id = dto.Id;
            var from = dto.From;
            var position = Position.Of(dto.Position);
            var resources = new Resources();
            // A saved DTO without a movement gives a null movement, so the caravan starts standing
            // still.
            var currentMovement = dto.CurrentMovement?.ToModel();
            // Rebuilds the carried resources by folding each saved storage entry into an empty
            // Resources with With, one type and amount at a time.
            resources =
                dto.Storage.Data.Aggregate(resources,
                    (current, entry) => current.With(entry.Type, entry.Amount));

            ICaravan caravan;
            
            if (dto is OutpostCaravanDto outpostCaravanDto)
            {
                // Saved agents are stored by id and resolved through the agent service, taking
                // Value from each lookup.
                var agents = outpostCaravanDto.Agents.Select(agentId => _agentService.FindById(agentId).Value).ToList();

                var outpostCaravan = NewOutpostCaravan(
                    id,
                    position,
                    currentMovement,
                    outpostCaravanDto.Ox.ToModel(),
                    from,
                    outpostCaravanDto.To,
                    agents,
                    resources
                );

                // The DTO stores only agent ids, so each agent's CaravanToFollow is pointed back
                // at the rebuilt caravan object.
                foreach (var agent in agents)
                {
                    agent.CaravanToFollow = outpostCaravan;
                }
                
                caravan = outpostCaravan;
            }
            else if (dto is TradeCaravanDto tradeCaravanDto)
            {
                var tradeCaravan = NewTradeCaravan(
                    id,
                    position,
                    currentMovement,
                    tradeCaravanDto.Ox.ToModel(),
                    from,
                    resources
                );
                
                // The builder installs an empty Trade; it is replaced here by one rebuilt from the
                // saved trade, with its passengers resolved from agent ids.
                var trade = new TradeRoutes.Trade(tradeCaravanDto.CurrentTrade);

                trade.SetPassengers(tradeCaravanDto.CurrentTrade.Agents
                    .Select(agentId => _agentService.FindById(agentId).Value)
                    .ToList());

                tradeCaravan.CurrentTrade = trade;
                
                caravan = tradeCaravan;
            }
            else
            {
                // Only outpost and trade DTOs are handled; a plain CaravanDto or any other subtype
                // throws.
                throw new ArgumentException("Can not create caravan out of unknown dto type");
            }

            // Applied after construction, overriding the Preparing status the constructor sets,
            // which raises OnStatusChanged. The behaviour step raises its event only when it
            // differs from the step already held.
            caravan.Status = dto.Status;
            caravan.CurrentBehaviourStep = dto.CurrentBehaviourStep;

            return caravan;
        }

        /// <summary>
        /// Shared by new and loaded outpost caravans. Order matters: the caravan must exist before
        /// its context, and the context before the behaviour, since each wraps the one before.
        /// </summary>
        private IOutpostCaravan NewOutpostCaravan(
            int id,
            Position startPosition,
            Movement? currentMovement,
            Ox ox,
            QuadrantId from,
            QuadrantId to,
            IList<Agent> agents,
            IResources resources
        )
        {
            var caravanBalancing = _balancing.Caravans.Outpost;

            // Each caravan gets its own storage, pre-filled with the given resources.
            var resourceStorage = new ResourceStorage();
            resourceStorage.Add(resources);

            var torch = GetTorchForType(CaravanType.Outpost);

            // A stream of OutpostFire placements limited to the destination quadrant, handed to
            // the caravan through InitializeDependencies.
            var outpostBuildingPlaced =
                _buildingService.OnBuildingPlacedAsObservable().Where(b =>
                    b.Type == BuildingType.OutpostFire && b.QuadrantId == to);
            
            // The account lookup is passed as a function, so the service is queried each time the
            // caravan calls it with a quadrant.
            var outpostCaravan = new OutpostCaravan(
                id,
                from,
                startPosition,
                currentMovement,
                to,
                agents,
                resourceStorage,
                torch,
                ox,
                destination => _resourceAccountService.GetAccount(destination),
                caravanBalancing,
                _modifiers.Caravans.OutpostCaravanModifiers
            );
            
            outpostCaravan.InitializeDependencies(outpostBuildingPlaced);

            // The quadrant service is resolved here through Value, each time a caravan is built.
            var context = new Context<OutpostCaravan>(
                new Environment<OutpostCaravan>(outpostCaravan,
                    _tileService, _mapShapeService, _buildingService, _modifiers,
                    _fireLightClusterService, _waterService, _agentService, _sectorService,
                    _sectorExplorationService, _monumentService, _quadrantService.Value),
                outpostCaravan, _balancing, _modifiers
            );
            
            outpostCaravan.InitializeBehaviour(
                new ContextualizedBehaviour<OutpostCaravan>(_behaviours.OutpostCaravanBehaviour, context));

            return outpostCaravan;
        }

        /// <summary>
        /// Mirrors the outpost builder without agents, destination or building stream; the
        /// TradeCaravan constructor takes modifiers before balancing, the reverse of
        /// OutpostCaravan.
        /// </summary>
        private ITradeCaravan NewTradeCaravan(
            int id,
            Position startPosition,
            Movement? currentMovement,
            Ox ox,
            QuadrantId from,
            IResources resources
        )
        {
            var tradeCaravanBalancing = _balancing.Caravans.Trade;

            var resourceStorage = new ResourceStorage();
            resourceStorage.Add(resources);
            
            var torch = GetTorchForType(CaravanType.Trade);

            // Every trade caravan built here starts with an empty Trade; loading replaces it
            // afterwards.
            var tradeCaravan = new TradeCaravan(
                id,
                from,
                startPosition,
                currentMovement,
                resourceStorage,
                torch,
                ox,
                _modifiers.Caravans.TradeCaravanModifiers,
                tradeCaravanBalancing
            )
            { CurrentTrade = new TradeRoutes.Trade() };

            var context = new Context<TradeCaravan>(
                new Environment<TradeCaravan>(tradeCaravan,
                    _tileService, _mapShapeService, _buildingService, _modifiers,
                    _fireLightClusterService, _waterService, _agentService, _sectorService,
                    _sectorExplorationService, _monumentService, _quadrantService.Value),
                tradeCaravan, _balancing, _modifiers
            );
            
            tradeCaravan.InitializeBehaviour(
                new ContextualizedBehaviour<TradeCaravan>(_behaviours.TradeCaravanBehaviour, context));

            return tradeCaravan;
        }

        private ITorch GetTorchForType(CaravanType type)
        {
            // Any type other than Outpost gets the trade settings.
            var modifiers = type == CaravanType.Outpost
                ? _modifiers.Caravans.OutpostCaravanModifiers.TorchModifiers
                : _modifiers.Caravans.TradeCaravanModifiers.TorchModifiers;
            
            var balancing = type == CaravanType.Outpost
                ? _balancing.Caravans.Outpost.TorchBalancing
                : _balancing.Caravans.Trade.TorchBalancing;
            
            // Radius and intensity are computed as base plus offset each time these functions are
            // called, not once here. Example: radius 4 with offset 1 yields 5.
            return new Torch(
                () => balancing.Radius + modifiers.RadiusOffset, 
                () => balancing.LightIntensity + modifiers.LightIntensityOffset
            );
        }
    }
}
