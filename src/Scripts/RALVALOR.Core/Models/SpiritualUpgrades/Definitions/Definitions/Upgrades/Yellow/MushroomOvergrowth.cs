/*
 * Adds mushroomGrowthRateIncrease, 1 by default, to the growth-probability multiplier
 * modifications of mushroom swamp tiles only.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class MushroomOvergrowth : SpiritualUpgradeDefinition
    {
        [SerializeField] private float mushroomGrowthRateIncrease = 1f;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.MushroomOvergrowth;
        public override void Apply(Modifiers modifiers)
        {
            // GetFor selects the growing-resource entry for one tile type, so other tile types are
            // unaffected.
            modifiers.GrowingResources.GetFor(TileType.MushroomSwamp).GrowthPMultiplierModifications.Add(
                Type,
                () => mushroomGrowthRateIncrease
            );
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.GrowingResources.GetFor(TileType.MushroomSwamp).GrowthPMultiplierModifications;
        }
    }
}
