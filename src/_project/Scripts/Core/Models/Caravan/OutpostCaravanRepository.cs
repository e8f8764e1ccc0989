/*
 * Moves the saved outpost caravan DTO list into the repository on Read, and replaces that list
 * with every stored DTO on Write.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public class OutpostCaravanRepository : Repository<int, OutpostCaravanDto>, IOutpostCaravanRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.caravans.outpostCaravans);
        }

        public override void Write(GameData data)
        {
            data.caravans.outpostCaravans = FindAll().ToList();
        }
    }
}
