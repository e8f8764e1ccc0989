/*
 * Identifies the FreeOfPain upgrade by its type and holds two serialized integers; Apply registers
 * nothing on modifiers and GetModifications yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;
using UnityEngine.Serialization;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red
{
    [Serializable]
    public class FreeOfPain : SpiritualUpgradeDefinition
    {
        [SerializeField] private int agentDiscontentDecrease;
        [SerializeField] private int agentDiscontentIncrease;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FreeOfPain;

        public override void Apply(Modifiers modifiers)
        { 
        }

        /// <summary>
        /// An empty iterator: callers get a valid sequence with no elements rather than null.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }
    }
}
