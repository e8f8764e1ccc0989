/*
 * Identifies the NoBetrayalInWord upgrade through its type alone; it has no fields, its Apply is
 * empty and GetModifications yields no items.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red
{
    [Serializable]
    public class NoBetrayalInWord : SpiritualUpgradeDefinition
    {
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.NoBetrayalInWord;

        public override void Apply(Modifiers modifiers)
        {
        }

        /// <summary>
        /// yield break ends the iterator immediately, giving zero items.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
