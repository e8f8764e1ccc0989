/*
 * Conflict progress modifiers: a float multiplier defaulting to 1 and an int offset defaulting to
 * 0. Each is passed through its own modifications object when read. Both objects are tied to
 * TribeAttributeType.ConflictProgress but are separate instances, a float one and an int one, each
 * bound to its property by name and lambda.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.InnerConflicts
{
    [Serializable]
    public class InnerConflictsModifiers
    {
        [SerializeField] private float progressMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ProgressMultiplier => ProgressMultiplierModifications.Calculate(progressMultiplier);

        /// <summary>
        /// An int unlike the multiplier, so its modifications use the int variant and the result
        /// stays a whole number.
        /// </summary>
        [SerializeField] private int progressOffset;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ProgressOffset => ProgressOffsetModifications.Calculate(progressOffset);
        
        public ISinglePropertyFloatModifications ProgressMultiplierModifications { get; } = new SinglePropertyFloatModifications<InnerConflictsModifiers>(
            TribeAttributeType.ConflictProgress, nameof(ProgressMultiplier), m => m.ProgressMultiplier);

        /// <summary>
        /// Created by a property initializer, like the multiplier's object, so both exist before
        /// either getter can be read.
        /// </summary>
        public ISinglePropertyIntModifications ProgressOffsetModifications { get; } = new SinglePropertyIntModifications<InnerConflictsModifiers>(
            TribeAttributeType.ConflictProgress, nameof(ProgressOffset), m => m.ProgressOffset);
    }
}
