/*
 * Holds TheFire DTOs keyed by int. Read passes data.buildings.theFires to the inherited SaveAll,
 * and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class TheFireRepository : Repository<int, TheFireDto>, ITheFireRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.theFires);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.theFires = FindAll().ToList();
        }
    }
}
