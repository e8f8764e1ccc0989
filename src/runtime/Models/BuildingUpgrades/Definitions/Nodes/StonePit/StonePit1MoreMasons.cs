/*
 * Tier 2 stone pit node that raises the number of agents that can be assigned to the stone pit by
 * a serialized whole number.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.StonePit
{
    [System.Serializable]
    public class StonePit1MoreMasons : BuildingUpgradeDefinition
    {
        /// <summary>
        /// This is an int, so only whole steps are possible. It is 0 unless serialized data sets
        /// it.
        /// </summary>
        [SerializeField]
        private int numberOfAssignableAgentsIncrement;

        public override BuildingUpgradeType Type => BuildingUpgradeType.StonePit1MoreMasons;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.StonePit;

        public StonePit1MoreMasons()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.StonePit.NumberOfAssignableAgentsModifications.Add(Type, () =>
                numberOfAssignableAgentsIncrement);
        }

        /// <summary>
        /// This is an iterator, so the modifiers path is walked only when the result is enumerated.
        /// A null modifiers argument therefore throws at enumeration, not at this call.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.StonePit.NumberOfAssignableAgentsModifications;
        }
    }
}
