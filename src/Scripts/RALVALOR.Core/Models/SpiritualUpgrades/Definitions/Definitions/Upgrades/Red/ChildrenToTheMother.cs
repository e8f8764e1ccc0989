/*
 * Defines the ChildrenToTheMother upgrade of the red group. Its Apply registers nothing, and its
 * GetModifications yields an empty sequence, so applying it leaves the modifiers as they were.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red
{
    [Serializable]
    public class ChildrenToTheMother : SpiritualUpgradeDefinition
    {
        [SerializeField] private float spawnRateDecrease;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.ChildrenToTheMother;

        public override void Apply(Modifiers modifiers)
        {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Makes the method an iterator that returns an empty sequence rather than null.
            yield break;
        }
    }
}
