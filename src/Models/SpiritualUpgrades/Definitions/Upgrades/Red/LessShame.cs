/*
 * Identifies the LessShame upgrade by its type and stores two serialized integer values; Apply
 * leaves modifiers as they are and GetModifications yields no collections.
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
    public class LessShame : SpiritualUpgradeDefinition
    {
        [SerializeField] private int stabilityChangeValue;
        [SerializeField] private int tribeDiscontentChangeValue;
        
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.LessShame;

        /// <summary>
        /// The body is empty, so calling Apply any number of times has no effect on modifiers.
        /// </summary>
        public override void Apply(Modifiers modifiers)
        {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
