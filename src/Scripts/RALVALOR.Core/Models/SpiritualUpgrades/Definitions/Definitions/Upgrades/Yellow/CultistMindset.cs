/*
 * Adds groupOpinionChange as an offset on agents' opinion of the yellow faith faction, keyed by
 * this upgrade's type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class CultistMindset : SpiritualUpgradeDefinition
    {
        [SerializeField] private int groupOpinionChange;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.CultistMindset;

        public override void Apply(Modifiers modifiers)
        {
            // The lambda reads the field each time it is evaluated, so a value changed after Apply
            // is still used.
            modifiers.Agent.Opinions.YellowFaithFaction.OffsetModifications.Add(Type, () => groupOpinionChange);
        }

        /// <summary>
        /// Yields the same collection that Apply adds to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Opinions.YellowFaithFaction.OffsetModifications;
        }
    }
}
