/*
 * Reduces agent fear by registering a negated serialized value on the fear offset modifications
 * under this upgrade's type, and GetModifications reports that one collection.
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
    public class ComfortablyNumb : SpiritualUpgradeDefinition
    {
        [SerializeField] private float memberMovementSpeedChange;
        [SerializeField] private int agentFearDecrease;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.ComfortablyNumb;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.Fear.FearOffsetModifications.Add(Type, FearReduction);
        }
        
        /// <summary>
        /// Negates the int and converts it to float, so an agentFearDecrease of 5 gives -5f; it is
        /// passed to Add as a method group instead of a lambda.
        /// </summary>
        float FearReduction() => -agentFearDecrease;

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
