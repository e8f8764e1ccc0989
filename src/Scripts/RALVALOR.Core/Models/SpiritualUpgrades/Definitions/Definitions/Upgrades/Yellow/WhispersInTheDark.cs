/*
 * Adds neuroticismIncrease to every agent's neuroticism trait, keyed by this upgrade's type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class WhispersInTheDark : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// No initializer, so it defaults to 0 and the entry adds nothing until set.
        /// </summary>
        [SerializeField] private int neuroticismIncrease;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.WhispersInTheDark;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.BasicTraits.Neuroticism.Modifications.Add(Type, () => neuroticismIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.BasicTraits.Neuroticism.Modifications;
        }
    }
}
