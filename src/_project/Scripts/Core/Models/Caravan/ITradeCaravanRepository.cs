/*
 * Repository of trade caravan records, keyed by an int.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public interface ITradeCaravanRepository : IRepository<int, TradeCaravanDto>
    {
    }
}
