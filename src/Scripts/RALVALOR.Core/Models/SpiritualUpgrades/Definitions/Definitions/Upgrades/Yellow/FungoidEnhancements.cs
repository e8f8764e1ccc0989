/*
 * Enables a shoulder-mushroom augmentation on agents and shortens building production time and
 * agent movement time. The two time changes use the same key, this upgrade's type, in two
 * different collections.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class FungoidEnhancements : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Both factors are added negated, so the defaults contribute -0.15 to production time and
        /// -0.15 to movement time.
        /// </summary>
        [SerializeField] private float productionEfficiencyMultiplier = 0.15f;
        [SerializeField] private float movementSpeedMultiplier = 0.15f;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FungoidEnhancements;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Variation
                .GetAugmentation(AgentAugmentation.Yellow_MushroomOnShoulder)
                .Enable(Type);

            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(
                Type,
                () => -productionEfficiencyMultiplier
            );

            modifiers.Agent.Movement.MovementTimeModifications.Add(
                Type,
                () => -movementSpeedMultiplier
            );
        }

        /// <summary>
        /// Yields the three targets in the same order Apply changes them.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Variation.GetAugmentation(AgentAugmentation.Yellow_MushroomOnShoulder);
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
        }
    }
}
