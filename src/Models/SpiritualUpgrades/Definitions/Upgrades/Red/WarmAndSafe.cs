/*
 * Identifies the WarmAndSafe upgrade by its type and holds two serialized integers, a change value
 * and an interval; Apply registers no modification and GetModifications yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red
{
    [Serializable]
    public class WarmAndSafe : SpiritualUpgradeDefinition
    {
        [SerializeField] private int groupLikeChangeValue;
        [SerializeField] private int groupLikeChangeInterval;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.WarmAndSafe;

        public override void Apply(Modifiers modifiers)
        {
        }

        /// <summary>
        /// Enumerating the result produces no collections, whatever modifiers holds.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
