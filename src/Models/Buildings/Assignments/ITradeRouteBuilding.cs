/*
 * A workers building that holds one trade route, which may be null.
 */
using RALVALOR.Core.Models.TradeRoutes;

namespace RALVALOR.Core.Models.Buildings.Assignments
{
    public interface ITradeRouteBuilding : IWorkersBuilding
    {
        ITradeRoute? TradeRoute { get; set; }
    }
}
