/*
 * Tier 3 tinkery node that adds a serialized amount, 0.2 by default, to the influence gained per
 * research point from the tinkery's task.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tinkery
{
    [System.Serializable]
    public class Tinkery3InfluentialInventions : BuildingUpgradeDefinition
    {
        public override BuildingUpgradeType Type => BuildingUpgradeType.Tinkery3InfluentialInventions;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Tinkery;

        /// <summary>
        /// Positive and registered as is. The 0.2 default applies until serialized data supplies a
        /// value.
        /// </summary>
        [SerializeField]
        private float influencePerResearchPoint = 0.2f;

        public Tinkery3InfluentialInventions()
        {
            tier = TierId.Tier3;
        }

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.Tinkery.Task.InfluencePerResearchPointModifications.Add(Type,
                () => influencePerResearchPoint);
        }

        /// <summary>
        /// Yields the influence-per-research-point collection that Apply writes to. Keep both paths
        /// in step.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tinkery.Task.InfluencePerResearchPointModifications;
        }
    }
}
