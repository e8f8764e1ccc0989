/*
 * Modifies the green daily consumption of the spirit lodge by adding two chances: one for openness
 * to experience to rise and one for conscientiousness to fall. Each chance comes from its own
 * serialized float, and GetModifications yields both collections in the order Apply fills them.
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
    public class HealingFrenzy : SpiritualUpgradeDefinition
    {
        [SerializeField] private float opennessIncreaseChance;
        [SerializeField] private float conscientiousnessDecreaseChance;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.HealingFrenzy;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.SpiritLodge.DailyConsumptions.Green.OpennessToExperienceIncreaseChanceModifications.Add(Type, () => opennessIncreaseChance);
            // Both fields default to 0 when unset, so an asset without values still registers two
            // entries, each returning a chance of zero.
            modifiers.Buildings.SpiritLodge.DailyConsumptions.Green.ConscientiousnessDecreaseChanceModifications.Add(Type, () => conscientiousnessDecreaseChance);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.SpiritLodge.DailyConsumptions.Green.OpennessToExperienceIncreaseChanceModifications;
            yield return modifiers.Buildings.SpiritLodge.DailyConsumptions.Green.ConscientiousnessDecreaseChanceModifications;
        }
    }
}
