/*
 * Adds two chances to the spirit lodge's daily yellow consumption: one to raise neuroticism and
 * one to raise conscientiousness. Both are keyed by this upgrade's type in separate collections.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class TheShepherdTakesCare : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Neither field has an initializer, so both default to 0 and add nothing until set in the
        /// inspector.
        /// </summary>
        [SerializeField] private float neuroticismIncreaseChance;
        [SerializeField] private float conscientiousnessIncreaseChance;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.TheShepherdTakesCare;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.SpiritLodge.DailyConsumptions.Yellow.NeuroticismIncreaseChanceModifications.Add(
                Type,
                () => neuroticismIncreaseChance
            );
            modifiers.Buildings.SpiritLodge.DailyConsumptions.Yellow.ConscientiousnessIncreaseChanceModifications.Add(
                Type,
                () => conscientiousnessIncreaseChance
            );
        }

        /// <summary>
        /// Yields both collections, in the order Apply adds to them.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.SpiritLodge.DailyConsumptions.Yellow.NeuroticismIncreaseChanceModifications;
            yield return modifiers.Buildings.SpiritLodge.DailyConsumptions.Yellow.ConscientiousnessIncreaseChanceModifications;
        }
    }
}
