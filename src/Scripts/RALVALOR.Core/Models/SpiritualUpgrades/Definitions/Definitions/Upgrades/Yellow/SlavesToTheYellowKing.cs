/*
 * Turns an agent into a yellow-bodied variant by writing into the shared Modifiers, with every
 * entry keyed by this upgrade's Type. Apply enables the full yellow body. It switches off the
 * social, sleep and spiritual needs, basic traits and fear, and adds lazy values for the food need
 * interval and movement time. GetModifications yields the same eight collections that Apply
 * touches.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents.Variations;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class SlavesToTheYellowKing : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Read through the lambda in Apply each time it runs, so a later change to this serialized
        /// value still takes effect.
        /// </summary>
        [SerializeField] private float foodNeedIncreaseIntervalMultiplier = 3f;
        /// <summary>
        /// Stored as a positive amount but registered negated; the default 0.25 makes the movement
        /// entry return -0.25.
        /// </summary>
        [SerializeField] private float movementTimeDecreaseMultiplier = 0.25f;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.SlavesToTheYellowKing;
        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Yellow_FullBody)
                .Enable(Type);

            modifiers.Agent.Needs.Social.DisableModification.Enable(Type);
            modifiers.Agent.Needs.Sleep.DisableModification.Enable(Type);
            modifiers.Agent.Needs.Spiritual.DisableModification.Enable(Type);
            modifiers.Agent.Needs.Food.NeedIncreaseIntervalModifications.Add(
                Type,
                () => foodNeedIncreaseIntervalMultiplier
            );
            modifiers.Agent.Movement.MovementTimeModifications.Add(
                Type,
                () => -movementTimeDecreaseMultiplier
            );

            modifiers.Agent.BasicTraits.BasicTraitsDisabledModifications.Enable(Type);
            modifiers.Agent.Fear.FearDisabledModifications.Enable(Type);
        }

        /// <summary>
        /// Each yield matches an Apply call in the same order, so an effect added to Apply without
        /// a matching yield here is missing from this list.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Yellow_FullBody);
            yield return modifiers.Agent.Needs.Social.DisableModification;
            yield return modifiers.Agent.Needs.Sleep.DisableModification;
            yield return modifiers.Agent.Needs.Spiritual.DisableModification;
            yield return modifiers.Agent.Needs.Food.NeedIncreaseIntervalModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
            yield return modifiers.Agent.BasicTraits.BasicTraitsDisabledModifications;
            yield return modifiers.Agent.Fear.FearDisabledModifications;
        }
    }
}
