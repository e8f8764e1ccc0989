/*
 * Builds a trade route either new for a building or restored from a saved TradeRouteDto.
 */
using RALVALOR.Core.Models.Buildings.Assignments;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public interface ITradeRouteFactory
    {
        ITradeRoute Create(ITradeRouteBuilding building);
        ITradeRoute Create(TradeRouteDto dto);
    }
}
