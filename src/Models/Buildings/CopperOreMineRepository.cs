/*
 * Holds copper ore mine DTOs keyed by int. Read loads data.buildings.copperOreMines through the
 * inherited SaveAll, and Write sets that field to a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class CopperOreMineRepository : Repository<int, CopperOreMineDto>, ICopperOreMineRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.copperOreMines);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.copperOreMines = FindAll().ToList();
        }
    }
}
