/*
 * Holds excavation DTOs keyed by int. Read passes data.buildings.excavations to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class ExcavationRepository : Repository<int, ExcavationDto>, IExcavationRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.excavations);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.excavations = FindAll().ToList();
        }
    }
}
