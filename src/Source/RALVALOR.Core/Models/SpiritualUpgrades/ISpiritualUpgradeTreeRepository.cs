/*
 * Repository of spiritual upgrade tree records, with one entry per spiritual upgrade tree type.
 */
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public interface ISpiritualUpgradeTreeRepository : IRepository<SpiritualUpgradeTreeType, SpiritualUpgradeTreeDto>
    {
    }
}
