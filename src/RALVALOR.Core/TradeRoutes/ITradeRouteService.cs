/*
 * Keeps every trade route, creates routes for buildings, and uses FindExisting to look up the
 * route already tied to a building.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings.Assignments;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public interface ITradeRouteService
    {
        IList<ITradeRoute> TradeRoutes { get; }
        ITradeRoute Create(ITradeRouteBuilding building);
        ITradeRoute FindExisting(ITradeRouteBuilding building);
    }
}
