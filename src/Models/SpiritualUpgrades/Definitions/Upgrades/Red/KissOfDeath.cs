/*
 * Identifies the KissOfDeath upgrade by its type and carries one serialized integer; Apply
 * registers no modification and GetModifications yields nothing.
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
    public class KissOfDeath : SpiritualUpgradeDefinition
    {
        [SerializeField] private int timeToDie;
        
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.KissOfDeath;

        public override void Apply(Modifiers modifiers)
        {
        }

        /// <summary>
        /// modifiers is never touched, so enumerating the result completes at once for any
        /// argument, null included.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
