/*
 * Holds crop farm DTOs keyed by int. Read passes data.buildings.cropFarms to the inherited
 * SaveAll, and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class CropFarmRepository : Repository<int, CropFarmDto>, ICropFarmRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.cropFarms);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.cropFarms = FindAll().ToList();
        }
    }
}
