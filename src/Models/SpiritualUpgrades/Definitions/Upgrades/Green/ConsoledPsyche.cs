/*
 * Switches on the agent's cannot-go-into-shock modification under this upgrade's type and hands
 * that same collection back from GetModifications; the class has no tunable fields.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green
{
    [Serializable]
    public class ConsoledPsyche : SpiritualUpgradeDefinition
    {
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.ConsoledPsyche;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Behaviour.CannotGoIntoShockModifications.Enable(Type);
        }

        /// <summary>
        /// Iterator method: modifiers is first dereferenced when a caller starts enumerating, not
        /// when the call is made, so a bad argument only fails at that point.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Behaviour.CannotGoIntoShockModifications;
        }
    }
}
