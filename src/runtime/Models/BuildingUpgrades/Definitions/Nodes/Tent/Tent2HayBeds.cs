/*
 * Tier 2 tent node that shortens the sleeping time of the tent's sleeping task by a serialized
 * amount.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tent
{
    [System.Serializable]
    public class Tent2HayBeds : BuildingUpgradeDefinition
    {
        /// <summary>
        /// Kept positive and negated in Apply, so 2 becomes -2 on the sleeping time modifications.
        /// With no initializer it is 0 unless serialized data sets it.
        /// </summary>
        [SerializeField]
        private float sleepingTimeDecrease;

        public override BuildingUpgradeType Type => BuildingUpgradeType.Tent2HayBeds;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Tent;

        public Tent2HayBeds()
        {
            tier = TierId.Tier2;
        }

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(Type,
                () => -sleepingTimeDecrease);
        }

        /// <summary>
        /// Yields the sleeping time collection that Apply writes to, so the two member paths must
        /// stay identical.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
