/*
 * Read stores every ritual snapshot from loaded game data, and Write replaces that data's list
 * with all stored snapshots.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Rituals
{
    public class RitualRepository : Repository<QuadrantId, RitualDto>, IRitualRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.rituals);
        }

        public override void Write(GameData data)
        {
            data.rituals = FindAll().ToList();
        }
    }
}
