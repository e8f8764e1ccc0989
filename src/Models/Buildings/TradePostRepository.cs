/*
 * Holds trade post DTOs keyed by int. Read hands data.buildings.tradePosts to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class TradePostRepository : Repository<int, TradePostDto>, ITradePostRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.tradePosts);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.tradePosts = FindAll().ToList();
        }
    }
}
