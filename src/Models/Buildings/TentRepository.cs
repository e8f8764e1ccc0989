/*
 * Holds tent DTOs keyed by int. Read passes data.buildings.tents to the inherited SaveAll, and
 * Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class TentRepository : Repository<int, TentDto>, ITentRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.tents);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.tents = FindAll().ToList();
        }
    }
}
