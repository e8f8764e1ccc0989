/*
 * Adds a flat chance to the agent's food-need-satisfaction-on-movement chance modifiers, with the
 * chance held in a serialized field and the same collection reported by GetModifications.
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
    public class EusebianFields : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// The initializer of 0.05 applies only when the asset stores no value; saved serialized
        /// data replaces it, and the lambda below reads whatever is current.
        /// </summary>
        [SerializeField] private float chanceToFindFood = 0.05f;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.EusebianFields;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Movement.FoodNeedSatisfactionOnMovementChanceModifiers.Add(Type, () => chanceToFindFood);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Movement.FoodNeedSatisfactionOnMovementChanceModifiers;
        }
    }
}
