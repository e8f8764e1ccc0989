/*
 * Loads and stores trade route DTOs and the next free route id in GameData.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class TradeRouteRepository : IntKeyRepository<TradeRouteDto>, ITradeRouteRepository
    {
        public override void Read(GameData data)
        {
            NextId = data.nextTradeRouteId;
            SaveAll(data.tradeRoutes);
            
            // A save that holds routes but no next id gets one past the route count; for example,
            // 3 routes give NextId 4.
            if (data.tradeRoutes.Count > 0 && NextId == 0)
            {
                NextId = data.tradeRoutes.Count + 1;
            }
        }

        public override void Write(GameData data)
        {
            data.nextTradeRouteId = NextId;
            data.tradeRoutes = FindAll().ToList();
        }
    }
}
