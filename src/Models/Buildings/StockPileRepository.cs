/*
 * Holds stockpile DTOs keyed by int. Read passes data.buildings.stockpiles to the inherited
 * SaveAll, and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class StockPileRepository : Repository<int, StockpileDto>, IStockPileRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.stockpiles);
        }

        public override void Write(GameData data)
        {
            data.buildings.stockpiles = FindAll().ToList();
        }
    }
}
