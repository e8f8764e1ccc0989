/*
 * Pairs an upgrade definition with the shared Modifiers, so listing, applying and removing the
 * definition's modifications all act on that one instance. Modifications is recomputed from the
 * definition on each read.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree
{
    public class SpiritualUpgrade : ISpiritualUpgrade
    {
        private readonly Modifiers _modifiers;

        public SpiritualUpgrade(ISpiritualUpgradeDefinition definition, Modifiers modifiers)
        {
            _modifiers = modifiers;
            Definition = definition;
        }

        public ISpiritualUpgradeDefinition Definition { get; }
        public IEnumerable<IModifications> Modifications => Definition.GetModifications(_modifiers);

        public void ApplyModification()
        {
            Definition.Apply(_modifiers);
        }

        public void RemoveModification()
        {
            Definition.Remove(_modifiers);
        }
    }
}
