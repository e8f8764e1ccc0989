/*
 * Tier 2 spirit lodge node that adds a serialized amount to the ritual's spiritual upgrades
 * progress modifications.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.SpiritLodge
{
    [System.Serializable]
    public class SpiritLodge2PowerfulVisions : BuildingUpgradeDefinition
    {
        /// <summary>
        /// This field has no initializer, so it is 0 unless serialized data sets it.
        /// </summary>
        [SerializeField]
        private float spiritualUpgradesProgressIncrease;

        public override BuildingUpgradeType Type => BuildingUpgradeType.SpiritLodge2PowerfulVisions;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.SpiritLodge;

        public SpiritLodge2PowerfulVisions()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            // The lambda reads the field each time it is evaluated rather than copying the value
            // now. A later change to the serialized value therefore takes effect without calling
            // Apply again. The entry is registered under this node's Type.
            modifiers.Buildings.SpiritLodge.Ritual.SpiritualUpgradesProgressModifications.Add(Type, () =>
                spiritualUpgradesProgressIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.SpiritLodge.Ritual.SpiritualUpgradesProgressModifications;
        }
    }
}
