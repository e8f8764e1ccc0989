/*
 * Holds stone pit DTOs keyed by int. Read passes data.buildings.stonePits to the inherited
 * SaveAll, and Write overwrites that field with a new list from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class StonePitRepository : Repository<int, StonePitDto>, IStonePitRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.stonePits);
        }

        public override void Write(GameData data)
        {
            data.buildings.stonePits = FindAll().ToList();
        }
    }
}
