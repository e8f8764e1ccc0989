/*
 * Adds a serialized light strength to the light offset of forest tiles, keyed by this upgrade's
 * type, and reports the forest tile light offset collection from GetModifications.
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
    public class SpiritsOfTheForest : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Defaults to 0 when unset, in which case the registered delegate returns an offset of
        /// zero.
        /// </summary>
        [SerializeField] private int lightStrength;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.SpiritsOfTheForest;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Tiles.ForestTileLightOffsetModifications.Add(Type, () => lightStrength);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Tiles.ForestTileLightOffsetModifications;
        }
    }
}
