/*
 * Holds lumber camp DTOs keyed by int. Read passes data.buildings.lumberCamps to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class LumberCampRepository : Repository<int, LumberCampDto>, ILumberCampRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.lumberCamps);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.lumberCamps = FindAll().ToList();
        }
    }
}
