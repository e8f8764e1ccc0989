/*
 * Holds crop field DTOs keyed by int. Read hands data.buildings.cropFields to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class CropFieldRepository : Repository<int, CropFieldDto>, ICropFieldRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.cropFields);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.cropFields = FindAll().ToList();
        }
    }
}
