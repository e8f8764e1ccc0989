/*
 * Adds a modifiable herd respawn-time multiplier on top of a serialized base value. A
 * modifications object, keyed by `AnimalAttributeModifierId.RespawnTime`, runs that base through
 * `Calculate` each time the property is read.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Animals
{
    [Serializable]
    public class HerdModifiers
    {
        [SerializeField] private float respawnTimeMultiplier = 1;
        
        /// <summary>
        /// The object is built once per instance and receives the property's name plus a selector
        /// back to the computed property.
        /// </summary>
        public ISinglePropertyFloatModifications RespawnTimeMultiplierModifications { get; } = new SinglePropertyFloatModifications<HerdModifiers>
            (AnimalAttributeModifierId.RespawnTime, nameof(RespawnTimeMultiplier), 
                m => m.RespawnTimeMultiplier);

        /// <summary>
        /// Marked multiplicative with `NegativeIsGood`, so a lower result counts as the better
        /// outcome. The base defaults to 1.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float RespawnTimeMultiplier => RespawnTimeMultiplierModifications.Calculate(respawnTimeMultiplier);
    }
}
