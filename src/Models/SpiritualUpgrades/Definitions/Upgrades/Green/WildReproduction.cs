/*
 * Boosts tribe growth by a serialized amount and enables unlimited tribe capacity, both registered
 * under this upgrade's type; GetModifications returns the growth collection and then the capacity
 * flag collection, the same two targets Apply writes.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green
{
    [Serializable]
    public class WildReproduction : SpiritualUpgradeDefinition
    {
        [SerializeField] private float tribeGrowthIncrease;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.WildReproduction;

        public override void Apply(Modifiers modifiers)
        {
            // The growth value is a delegate, so later edits to tribeGrowthIncrease are seen
            // whenever it is evaluated.
            modifiers.TribeGrowth.GrowthModifications.Add(Type, () => tribeGrowthIncrease);
            modifiers.TribeGrowth.UnlimitedTribeCapacityModifications.Enable(Type);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.TribeGrowth.GrowthModifications;
            yield return modifiers.TribeGrowth.UnlimitedTribeCapacityModifications;
        }
    }
}
