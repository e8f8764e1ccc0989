/*
 * Keeps the live list of trade routes and keeps it in step with the repository. Load rebuilds
 * routes from saved DTOs through the factory, after which FindExisting can reattach each rebuilt
 * route to its building; Create makes a new route instead. In both cases the building's
 * destruction is observed and removes its route from the list. Save replaces the repository's
 * contents with DTOs of the routes currently in the list.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class TradeRouteService : ITradeRouteService, IPersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(TradeRouteService));

        public IList<ITradeRoute> TradeRoutes { get; } = new List<ITradeRoute>();

        private readonly ITradeRouteRepository _tradeRouteRepository;
        
        private readonly ITradeRouteFactory _tradeRouteFactory;

        [Inject]
        public TradeRouteService(ITradeRouteRepository tradeRouteRepository, ITradeRouteFactory tradeRouteFactory)
        {
            _tradeRouteRepository = tradeRouteRepository;
            _tradeRouteFactory = tradeRouteFactory;
        }

        public ITradeRoute Create(ITradeRouteBuilding building)
        {
            var tradeRoute = _tradeRouteFactory.Create(building);
            TradeRoutes.Add(tradeRoute);
            
            InitializeTradeBuilding(building);

            Logger.LogDebug($"Created new trade route with id {tradeRoute.Id} for building {building.Id}");

            return tradeRoute;
        }

        public ITradeRoute FindExisting(ITradeRouteBuilding building)
        {
            // Looks up the saved DTO by building id, so it relies on the repository still holding
            // the loaded DTOs. First throws InvalidOperationException when no DTO matches.
            var id = _tradeRouteRepository.FindAll()
                .Where(dto => dto.BuildingId == building.Id)
                .Select(dto => dto.Id)
                .First();

            var tradeRoute = TradeRoutes.FirstOrDefault(trade => trade.Id == id);

            if (tradeRoute != null)
            {
                // Routes built from a DTO have no building yet, so it is attached here.
                tradeRoute.Building = building;

                InitializeTradeBuilding(building);

                Logger.LogDebug($"Found existing trade route with id {id} for building {building.Id}");
            }
            else
            {
                Logger.LogWarning($"Tried to find existing trade route with id {id} for building {building.Id} but it was null");
            }

            return tradeRoute;
        }

        private void InitializeTradeBuilding(ITradeRouteBuilding tradeRouteBuilding)
        {
            // On destruction, the route is read from the building and removed from the list by id.
            tradeRouteBuilding.OnDestroyedAsObservable().Subscribe(_ =>
            {
                RemoveTradeRoute(tradeRouteBuilding.TradeRoute);
            }).AddToScene();
        }

        private void RemoveTradeRoute(ITradeRoute tradeRoute)
        {
            // Matches by id, so a route that is already gone only logs at debug level.
            var route = TradeRoutes.FirstOrDefault(trade => trade.Id == tradeRoute.Id);
            if (route == null)
            {
                Logger.LogDebug($"Trade route with id {tradeRoute.Id} not found while trying to remove it");
                return;
            }
            
            TradeRoutes.Remove(route);
        }

        public void Save()
        {
            // Clearing first drops the DTOs of routes removed since the last save.
            _tradeRouteRepository.RemoveAll();
            TradeRoutes.ForEach(tradeRoute => _tradeRouteRepository.Save(tradeRoute.ToDto()));
        }

        public void Load()
        {
            _tradeRouteRepository.FindAll()
                .ForEach(dto =>
                {
                    // The factory returns null for unavailable quadrants or missing caravans; such
                    // routes are skipped.
                    var tradeRoute = _tradeRouteFactory.Create(dto);
                    if (tradeRoute != null)
                    {
                        TradeRoutes.Add(tradeRoute);
                    }
                    else
                    {
                        Logger.LogWarning($"Tried to load trade route with id {dto.Id} but it was null. This means the quadrant has been destroyed and the route was persisted before we started to remove trade routes.");
                    }
                });
        }
    }
}
