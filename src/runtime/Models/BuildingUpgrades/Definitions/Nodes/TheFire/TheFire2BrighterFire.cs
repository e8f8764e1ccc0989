/*
 * Tier 2 fire node that adds a serialized whole number to the fire's light intensity inner radius
 * modifications.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.TheFire
{
    [System.Serializable]
    public class TheFire2BrighterFire : BuildingUpgradeDefinition
    {
        /// <summary>
        /// This is an int with no initializer, so it is 0 unless serialized data sets it. The other
        /// fire node uses a float that goes to the radius multiplier instead.
        /// </summary>
        [SerializeField]
        private int lightIncrease;

        public override BuildingUpgradeType Type => BuildingUpgradeType.TheFire2BrighterFire;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.TheFire;

        public TheFire2BrighterFire()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.TheFire.LightEmitting.LightIntensityInnerRadiusModifications.Add(Type, () =>
                lightIncrease);
        }

        /// <summary>
        /// Names the same LightIntensityInnerRadiusModifications collection as Apply. Changing only
        /// one of the two would make this report a collection the node never wrote to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.TheFire.LightEmitting.LightIntensityInnerRadiusModifications;
        }
    }
}
