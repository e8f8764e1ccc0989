/*
 * Caravan repository with a settable next-id counter, a bulk removal, and separate trade and
 * outpost sub-repositories.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public interface ICaravanRepository : IRepository
    {
        int NextId { get; set; }
        void RemoveAll();
        ITradeCaravanRepository TradeCaravans { get; }
        IOutpostCaravanRepository OutpostCaravans { get; }
    }
}
