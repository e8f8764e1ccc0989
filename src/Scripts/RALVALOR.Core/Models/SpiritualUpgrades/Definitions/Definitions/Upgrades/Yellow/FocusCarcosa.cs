/*
 * Adds conscientiousnessOffset, 2 by default, to every agent's conscientiousness trait through its
 * modifications collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class FocusCarcosa : SpiritualUpgradeDefinition
    {
        [SerializeField] private int conscientiousnessOffset = 2;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FocusCarcosa;

        public override void Apply(Modifiers modifiers)
        {
            // Keyed by this upgrade's type; the lambda reads the field when evaluated, not when
            // added.
            modifiers.Agent.BasicTraits.Conscientiousness.Modifications.Add(Type, () => conscientiousnessOffset);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.BasicTraits.Conscientiousness.Modifications;
        }
    }
}
