/*
 * Applies two effects at once: it lowers agent discontent and lengthens sleeping time in the
 * tent's sleeping task. Both are registered as method delegates under this upgrade's type, and
 * GetModifications yields the two collections in the same order Apply writes them.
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
    public class FermentedFruit : SpiritualUpgradeDefinition
    {
        [SerializeField]
        private int agentDiscontentDecrease;
        [SerializeField]
        private float sleepingTimeIncrease;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FermentedFruit;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Discontent.Modifications.Add(Type, DiscontentReduction);
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(Type, SleepingTimeIncrease);
        }

        /// <summary>
        /// Negates the int field and widens it to float, so an agentDiscontentDecrease of 4 yields
        /// -4f each time the delegate is invoked.
        /// </summary>
        float DiscontentReduction() => -agentDiscontentDecrease;
        float SleepingTimeIncrease() => sleepingTimeIncrease;

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
