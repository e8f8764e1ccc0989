/*
 * Increases the agent's openness-to-experience trait by a serialized integer, registered as a
 * delegate under this upgrade's type, with the trait's modification collection reported by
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
    public class MusicAndPlay : SpiritualUpgradeDefinition
    {
        [SerializeField] private int opennessToExperienceIncrease;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.MusicAndPlay;

        public override void Apply(Modifiers modifiers)
        {
            // The value is added without negation, so an opennessToExperienceIncrease of 3
            // contributes +3.
            modifiers.Agent.BasicTraits.OpennessToExperience.Modifications.Add(Type, () => opennessToExperienceIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.BasicTraits.OpennessToExperience.Modifications;
        }
    }
}
