/*
 * Holds spirit lodge DTOs keyed by int. Read passes data.buildings.spiritLodges to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class SpiritLodgeRepository : Repository<int, SpiritLodgeDto>, ISpiritLodgeRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.spiritLodges);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.spiritLodges = FindAll().ToList();
        }
    }
}
