/*
 * Repository of building upgrade records, with one entry per building upgrade type key.
 */
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public interface IBuildingUpgradeRepository : IRepository<BuildingUpgradeType, BuildingUpgradeDto>
    {
    }
}
