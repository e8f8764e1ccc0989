/*
 * Raises the chance of yellow medicine auto-production on agents by a serialized amount, 0.125 by
 * default, keyed by this upgrade's type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class FungalGland : SpiritualUpgradeDefinition
    {
        [SerializeField] private float yellowAutoProductionChanceChange = 0.125f;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FungalGland;
        public override void Apply(Modifiers modifiers)
        {
            // The added value is the raw field, so with the default it adds 0.125 to whatever the
            // chance modifications sum to.
            modifiers.Agent.Medicine.YellowAutoProduction.ChanceModifications.Add(Type, () => yellowAutoProductionChanceChange);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Medicine.YellowAutoProduction.ChanceModifications;
        }
    }
}
