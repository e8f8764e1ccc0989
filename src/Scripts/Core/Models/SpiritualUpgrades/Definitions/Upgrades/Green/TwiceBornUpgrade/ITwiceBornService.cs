/*
 * Service for the TwiceBorn upgrade that is ticked by game time, initialized through Zenject and
 * persisted.
 */
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    public interface ITwiceBornService : RALVALOR.Core.Time.ITickable, IInitializable, IPersistenceService
    {
    }
}
