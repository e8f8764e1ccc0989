/*
 * Tier 2 stone pit node that lowers the production time of the stone pit task by a serialized
 * amount.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.StonePit
{
    [System.Serializable]
    public class StonePit2Crowbars : BuildingUpgradeDefinition
    {
        /// <summary>
        /// Stored as a positive amount and negated in Apply: 0.5 is registered as -0.5. A negative
        /// value entered here would register a positive entry.
        /// </summary>
        [SerializeField]
        private float productionTimeDecrease;

        public override BuildingUpgradeType Type => BuildingUpgradeType.StonePit2Crowbars;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.StonePit;

        public StonePit2Crowbars()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.StonePit.Task.ProductionTimeModifications.Add(Type, () =>
                -productionTimeDecrease);
        }

        /// <summary>
        /// Yields the production time collection that Apply writes to. If one of these two paths
        /// changes, the other must change with it.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.StonePit.Task.ProductionTimeModifications;
        }
    }
}
