/*
 * Moves upgrade records between the game's save data and the repository: Read loads the saved
 * list, and Write replaces it with every stored record.
 */
using System.Linq;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public class BuildingUpgradeRepository : Repository<BuildingUpgradeType, BuildingUpgradeDto>,
        IBuildingUpgradeRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildingUpgrades);
        }

        public override void Write(GameData data)
        {
            data.buildingUpgrades = FindAll().ToList();
        }
    }
}
