/*
 * Persists spiritual upgrade tree DTOs, keyed by tree type, in the game save. Read loads the saved
 * list into the repository, and Write replaces the save's list with every stored DTO.
 */
using System.Linq;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public class SpiritualUpgradeTreeRepository : Repository<SpiritualUpgradeTreeType, SpiritualUpgradeTreeDto>, ISpiritualUpgradeTreeRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.spiritualUpgradeTrees);
        }


        public override void Write(GameData data)
        {
            data.spiritualUpgradeTrees = FindAll().ToList();
        }
    }
}
