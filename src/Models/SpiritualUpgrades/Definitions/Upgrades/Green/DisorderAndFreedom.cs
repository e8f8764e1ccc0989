/*
 * Lowers the agent's conscientiousness trait by a serialized amount, registering a value delegate
 * under this upgrade's type and exposing the trait's modification collection through
 * GetModifications.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green
{
    [Serializable]
    public class DisorderAndFreedom : SpiritualUpgradeDefinition
    {
        [SerializeField] private int conscientiousnessDecrease;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.DisorderAndFreedom;

        public override void Apply(Modifiers modifiers)
        {
            // The lambda reads the field each time it runs and negates it, so a
            // conscientiousnessDecrease of 2 contributes -2, and a negative field would instead
            // contribute a positive value.
            modifiers.Agent.BasicTraits.Conscientiousness.Modifications.Add(Type, () => -conscientiousnessDecrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.BasicTraits.Conscientiousness.Modifications;
        }
    }
}
