/*
 * Holds outpost fire DTOs keyed by int. Read hands data.buildings.outpostFires to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class OutpostFireRepository : Repository<int, OutpostFireDto>, IOutpostFireRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.outpostFires);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.outpostFires = FindAll().ToList();
        }
    }
}
