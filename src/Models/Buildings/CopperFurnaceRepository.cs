/*
 * Holds copper furnace DTOs keyed by int. Read passes data.buildings.copperFurnace to the
 * inherited SaveAll, and Write replaces that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class CopperFurnaceRepository : Repository<int, CopperFurnaceDto>, ICopperFurnaceRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.copperFurnace);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.copperFurnace = FindAll().ToList();
        }
    }
}
