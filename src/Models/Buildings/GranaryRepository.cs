/*
 * Holds granary DTOs keyed by int. Read passes data.buildings.granaries to the inherited SaveAll,
 * and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class GranaryRepository : Repository<int, GranaryDto>, IGranaryRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.granaries);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.granaries = FindAll().ToList();
        }
    }
}
