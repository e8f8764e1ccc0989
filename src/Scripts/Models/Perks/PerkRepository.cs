/*
 * Moves perk DTOs and the next free perk id between the save data and this integer-keyed
 * repository. Read loads both from GameData, and Write stores both back into it.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Perks
{
    public class PerkRepository : IntKeyRepository<PerkDto>, IPerkRepository
    {
        public override void Read(GameData data)
        {
            NextId = data.nextPerkId;
            SaveAll(data.perks);
        }

        public override void Write(GameData data)
        {
            data.nextPerkId = NextId;
            data.perks = FindAll().ToList();
        }
    }
}
