/*
 * Repository of trade route records under int keys.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public interface ITradeRouteRepository : IIntKeyRepository<TradeRouteDto>
    {
    }
}
