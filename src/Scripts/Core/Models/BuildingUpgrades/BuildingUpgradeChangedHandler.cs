/*
 * Contracts for unlockable building upgrades. Each IBuildingUpgrade exposes its
 * IBuildingUpgradeDefinition, its unlock count and state flags, its prerequisite and tier checks,
 * and its costs together with the modification lists behind them. It raises change and unlock
 * events typed by the two parameterless delegates. The service holds all upgrades in one IList and
 * has its own unlock event.
 */
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
  public delegate void BuildingUpgradeChangedHandler();

  public delegate void BuildingUpgradeUnlockedHandler();

  public interface IBuildingUpgrade
  : IModifiable
  {
    event BuildingUpgradeChangedHandler OnChanged;
    event BuildingUpgradeUnlockedHandler OnUnlocked;
    IBuildingUpgradeDefinition Definition { get; }
    /// <summary>
    /// skipCanBeUnlockedCheck is optional and defaults to false. C# bakes that default into each
    /// call site that omits it.
    /// </summary>
    void Unlock(bool skipCanBeUnlockedCheck = false);
    int TimesUnlocked { get; }
    bool IsUnlocked { get; }
    bool IsFullyUnlocked { get; }
    bool RequiresFulfilled { get; }
    bool TierFulfilled { get; }
    bool CanBeUnlocked { get; }
    
    Buildings.IResources Costs { get; }

    System.Collections.Generic.IEnumerable<Modification> CostsModifications { get; }

    System.Collections.Generic.IEnumerable<Modification> CopperCostModifications { get; }

    System.Collections.Generic.IEnumerable<Modification> ResearchPointsCostModifications { get; }

    System.Collections.Generic.IEnumerable<Modification> UpgradeCostsPerUnlockedCategoryModifications { get; }

    System.Collections.Generic.IEnumerable<Modification> UpgradeCostsPerUnlockedTierModifications { get; }

    int UnlockedCategoryCount { get; }

    int UnlockedTierCount { get; }
  }

  public interface IBuildingUpgradeService : Persistence.IPersistenceService
  {
    event BuildingUpgradeUnlockedHandler OnUpgradeUnlocked;
    System.Collections.Generic.IList<IBuildingUpgrade> Upgrades { get; }
  }
}
