/*
 * Declares a modifiable spiritual upgrade that exposes its definition and can remove its
 * modification.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree;

public interface ISpiritualUpgrade : IModifiable
{
    ISpiritualUpgradeDefinition Definition { get; }
    
    void RemoveModification();
}
