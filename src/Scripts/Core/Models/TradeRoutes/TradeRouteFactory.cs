/*
 * Creates trade routes in two ways: new for a freshly placed trade-route building, or rebuilt from
 * a saved TradeRouteDto. Both paths give the route two callbacks, one that lists unlocked quadrant
 * ids and one that finds the agent working at the route's trade post. Both then finish with
 * Initialize, using the trade-route balancing and modifiers. The DTO path returns null when the
 * saved quadrant is unavailable or its caravan cannot be found. It also leaves Building unset, and
 * TradeRouteService.FindExisting assigns it later.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class TradeRouteFactory : ITradeRouteFactory
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(TradeRouteFactory));

        private readonly IQuadrantService _quadrantService;
                
        private readonly ICaravanService _caravanService;
        
        private readonly ITradeRouteRepository _tradeRouteRepository;
        
        private readonly IAgentService _agentService;

        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;

        [Inject]
        public TradeRouteFactory(IQuadrantService quadrantService, ICaravanService caravanService,
            ITradeRouteRepository tradeRouteRepository, IAgentService agentService, Balancing balancing,
            Modifiers modifiers)
        {
            _quadrantService = quadrantService;
            _caravanService = caravanService;
            _tradeRouteRepository = tradeRouteRepository;
            _agentService = agentService;
            _balancing = balancing;
            _modifiers = modifiers;
        }
        
        public ITradeRoute Create(ITradeRouteBuilding building)
        {
            // Post-increment: the route takes the current NextId and the repository keeps the next
            // one, so NextId 3 gives id 3 and leaves 4.
            var id = _tradeRouteRepository.NextId++;

            var tradeCaravan = _caravanService.CreateTradeCaravan(building);
            var trade = new TradeRoute(id, building.QuadrantId, GetUnlockedQuadrantIds, tradeCaravan, GetTradeRouteWorker)
            {
                Building = building
            };

            // Gives the new caravan the route's NextTrade as its current trade, before the route
            // is initialized.
            tradeCaravan.CurrentTrade = trade.NextTrade;
            
            trade.Initialize(_balancing.TradeRoutes, _modifiers.TradeRoute);

            return trade;
        }

        public ITradeRoute Create(TradeRouteDto dto)
        {
            var id = dto.Id;
            var quadrantId = dto.QuadrantId;

            var quadrant = _quadrantService.GetQuadrant(quadrantId);
            // Routes whose quadrant is unavailable are dropped; TradeRouteService.Load logs the
            // null and skips it.
            if (quadrant.Status.IsUnavailable()) return null;

            var caravan = _caravanService.FindCaravanById<TradeCaravan>(dto.TradeCaravanId);
            // A route whose saved caravan id no longer resolves to a TradeCaravan is dropped in
            // the same way.
            if (caravan == null) return null;
            
            var inProgress = dto.InProgress;
            var status = dto.Status;
            
            var currentTrade = new Trade(dto.CurrentTrade);
            // Passengers are resolved from the saved agent ids through the agent service, reading
            // each optional's Value directly.
            currentTrade.SetPassengers(dto.CurrentTrade.Agents.Select(agentId => _agentService.FindById(agentId).Value).ToList());

            var nextTrade = new Trade(dto.NextTrade);
            nextTrade.SetPassengers(dto.NextTrade.Agents.Select(agentId => _agentService.FindById(agentId).Value).ToList());

            var trade = new TradeRoute(id, quadrantId, status, inProgress, currentTrade, nextTrade, caravan,
                GetUnlockedQuadrantIds, GetTradeRouteWorker);

            trade.Initialize(_balancing.TradeRoutes, _modifiers.TradeRoute);

            return trade;
        }

        /// <summary>
        /// Returns the first alive agent whose assigned building is a TradePost bound to this route
        /// id, or null when there is none.
        /// </summary>
        private Agent GetTradeRouteWorker(int tradeRouteId)
        {
            Logger.LogDebug($"Retrieving trade post worker for trade route {tradeRouteId}");
            
            var agents = _agentService.AliveAgents;
            
            var agentsAssignedToBuilding = agents
                .Where(agent => agent.AssignedBuilding.IsPresent)
                .ToList();
            Logger.LogDebug($"Agents assigned to buildings: {agentsAssignedToBuilding.Count}");

            var agentsAssignedToTradePosts = agentsAssignedToBuilding
                .Where(agent => agent.AssignedBuilding.Value is TradePost)
                .ToList();
            Logger.LogDebug($"Agents assigned to trade posts: {agentsAssignedToTradePosts.Count}");

            return agentsAssignedToTradePosts.Where(agent =>
                {
                    // Repeats the type test to get the typed TradePost for the id comparison.
                    if (agent.AssignedBuilding.Value is not TradePost tradePost) return false;

                    Logger.LogDebug($"Checking trade post {tradePost.Id} for trade route {tradeRouteId}");
                    
                    return tradePost.TradeRoute.Id == tradeRouteId;
                })
                .FirstOrDefault();
        }

        /// <summary>
        /// Orders the ids by their numeric enum value, so the result does not depend on the order
        /// of UnlockedQuadrants.
        /// </summary>
        private IEnumerable<QuadrantId> GetUnlockedQuadrantIds()
        {
            return _quadrantService.UnlockedQuadrants
                .Select(quadrant => quadrant.Id)
                .OrderBy(quadrantId => (int)quadrantId);
        }
    }
}
