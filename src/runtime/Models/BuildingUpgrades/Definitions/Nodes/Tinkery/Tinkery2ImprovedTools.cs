/*
 * Tier 2 tinkery node that adds a serialized amount, 0.2 by default, to the research points
 * outcome of the tinkery's task.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tinkery
{
    [System.Serializable]
    public class Tinkery2ImprovedTools : BuildingUpgradeDefinition
    {
        public override BuildingUpgradeType Type => BuildingUpgradeType.Tinkery2ImprovedTools;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Tinkery;

        /// <summary>
        /// This value goes to ResearchPointsOutcomeModifications, so changing it alters the tinkery
        /// task's research points outcome. It is registered as is, not negated.
        /// </summary>
        [SerializeField]
        private float productionOutcomeIncrease = 0.2f;

        public Tinkery2ImprovedTools()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            // The lambda reads the field on each evaluation, and the entry is registered under
            // this node's Type.
            modifiers.Buildings.Tinkery.Task.ResearchPointsOutcomeModifications.Add(Type,
                () => productionOutcomeIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tinkery.Task.ResearchPointsOutcomeModifications;
        }
    }
}
