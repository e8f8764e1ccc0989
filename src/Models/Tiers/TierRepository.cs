/*
 * Copies tier DTOs between save-game data and the repository: Read stores every entry of
 * data.tiers, and Write replaces data.tiers with a new list of all stored DTOs.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tiers
{
    public class TierRepository : Repository<TierId, TierDto>, ITierRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.tiers);
        }

        public override void Write(GameData data)
        {
            data.tiers = FindAll().ToList();
        }
    }
}
