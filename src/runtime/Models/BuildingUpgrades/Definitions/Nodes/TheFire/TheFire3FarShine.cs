/*
 * Tier 3 fire node that adds a serialized amount, 0.2 by default, to the radius multiplier
 * modifications of the fire's light.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.TheFire
{
    [System.Serializable]
    public class TheFire3FarShine : BuildingUpgradeDefinition
    {
        public override BuildingUpgradeType Type => BuildingUpgradeType.TheFire3FarShine;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.TheFire;

        /// <summary>
        /// The 0.2 default holds only until serialized data supplies a value. Unlike the decrease
        /// fields of other nodes, this value is registered as is, not negated.
        /// </summary>
        [SerializeField]
        private float lightRadiusIncrease = 0.2f;

        public TheFire3FarShine()
        {
            tier = TierId.Tier3;
        }

        public override void Apply(Modifiers modifiers)
        {
            // Registered under Type through a lambda, so the current field value is read whenever
            // the entry is evaluated.
            modifiers.Buildings.TheFire.LightEmitting.RadiusMultiplierModifications.Add(Type,
                () => lightRadiusIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.TheFire.LightEmitting.RadiusMultiplierModifications;
        }
    }
}
