/*
 * Holds tinkery DTOs keyed by int. Read passes data.buildings.tinkeries to the inherited SaveAll,
 * and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class TinkeryRepository : Repository<int, TinkeryDto>, ITinkeryRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.tinkeries);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.tinkeries = FindAll().ToList();
        }
    }
}
