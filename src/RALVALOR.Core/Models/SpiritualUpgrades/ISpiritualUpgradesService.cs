/*
 * Declares the persisted service over the spiritual upgrade trees. Progress is raised or lowered
 * per tree type, and trees are fetched by type. It lists the enabled tree types, and an event
 * names a tree whose upgrade can be unlocked.
 */
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.SpiritualUpgrades;

using System.Collections.Generic;

public delegate void SpiritualUpgradeTreeCanBeUnlockedHandler(SpiritualUpgradeTreeType treeType);

public interface ISpiritualUpgradesService : IPersistenceService
{
    event SpiritualUpgradeTreeCanBeUnlockedHandler OnUpgradeCanBeUnlocked;

    void IncrementProgress(SpiritualUpgradeTreeType treeType, float amount);

    void DecrementProgress(SpiritualUpgradeTreeType treeType, float amount);

    ISpiritualUpgradeTree GetTree(SpiritualUpgradeTreeType treeType);

    IEnumerable<SpiritualUpgradeTreeType> EnabledTreeTypes { get; }

}
