/*
 * Two adjustable influence gain values share a single FloatModifications bound to the
 * InfluenceGain attribute type: a multiplier defaulting to 1 and an offset defaulting to 0. Each
 * getter passes its own property name along with its serialized base to Calculate.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.InfluenceGain
{
    [Serializable]
    public class InfluenceGainModifiers
    {
        [SerializeField]
        private float increaseMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float IncreaseMultiplier => Modifications.Calculate(nameof(IncreaseMultiplier), increaseMultiplier);
        
        [SerializeField]
        private float increaseOffset;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float IncreaseOffset => Modifications.Calculate(nameof(IncreaseOffset), increaseOffset);

        /// <summary>
        /// One instance serves both properties; the name passed by each getter keeps their
        /// calculations apart.
        /// </summary>
        public IFloatModifications<InfluenceGainModifiers> Modifications { get; } = new FloatModifications<InfluenceGainModifiers>(TribeAttributeType.InfluenceGain);
    }
}
