/*
 * Holds hunters hall DTOs keyed by int. Read hands data.buildings.huntersHalls to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class HuntersHallRepository : Repository<int, HuntersHallDto>, IHuntersHallRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.huntersHalls);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.huntersHalls = FindAll().ToList();
        }
    }
}
