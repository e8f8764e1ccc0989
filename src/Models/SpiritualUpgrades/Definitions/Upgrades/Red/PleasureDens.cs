/*
 * Identifies the PleasureDens upgrade by its type only; there are no serialized fields, Apply does
 * nothing and GetModifications returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red
{
    [Serializable]
    public class PleasureDens : SpiritualUpgradeDefinition
    { 
        /// <summary>
        /// Expression-bodied property returning a constant enum value, so every instance reports
        /// the same type.
        /// </summary>
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.PleasureDens;
        public override void Apply(Modifiers modifiers)
        {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
