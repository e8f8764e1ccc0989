/*
 * Moves the saved trade caravan DTO list into the repository on Read, and replaces that list with
 * every stored DTO on Write.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public class TradeCaravanRepository : Repository<int, TradeCaravanDto>, ITradeCaravanRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.caravans.tradeCaravans);
        }

        public override void Write(GameData data)
        {
            data.caravans.tradeCaravans = FindAll().ToList();
        }
    }
}
