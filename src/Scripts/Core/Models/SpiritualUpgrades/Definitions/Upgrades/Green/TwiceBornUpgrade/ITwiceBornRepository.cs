/*
 * Repository of TwiceBorn upgrade records, keyed by an int.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    public interface ITwiceBornRepository : IRepository<int, TwiceBornDto>
    {
    }
}
