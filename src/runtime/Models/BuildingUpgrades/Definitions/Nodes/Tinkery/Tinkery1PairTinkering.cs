/*
 * Tier 1 tinkery node that raises the number of workers who can be assigned to the tinkery by a
 * serialized whole number.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tinkery
{
    [System.Serializable]
    public class Tinkery1PairTinkering : BuildingUpgradeDefinition
    {
        /// <summary>
        /// This field has no initializer, so it is 0 unless serialized data sets it.
        /// </summary>
        [SerializeField]
        private int numberOfWorkersIncrease;

        public override BuildingUpgradeType Type => BuildingUpgradeType.Tinkery1PairTinkering;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Tinkery;

        /// <summary>
        /// Tier1 is already the base default, so this assignment does not change the tier. It only
        /// states the tier explicitly.
        /// </summary>
        public Tinkery1PairTinkering()
        {
            tier = TierId.Tier1;
        }

        public override void Apply(Modifiers modifiers)
        {
            // Uses the same kind of assignable-agents collection as the stone pit's more masons
            // node, but the one on the tinkery's modifiers.
            modifiers.Buildings.Tinkery.NumberOfAssignableAgentsModifications.Add(Type,
                () => numberOfWorkersIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tinkery.NumberOfAssignableAgentsModifications;
        }
    }
}
