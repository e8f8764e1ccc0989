/*
 * Exposes one float for sickness spreading through interactions. The serialized base, 0 by
 * default, goes through a modifications object keyed by the matching agent attribute type.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Sickness
{
    [Serializable]
    public class AgentSicknessModifiers
    {
        [SerializeField]
        private float sicknessSpreadingProbabilityOffset;
        
        /// <summary>
        /// Built inline with no other key besides the attribute type, so each
        /// AgentSicknessModifiers instance has its own modifications object.
        /// </summary>
        public ISinglePropertyFloatModifications SicknessSpreadingProbabilityOffsetModifications { get; } =
            new SinglePropertyFloatModifications<AgentSicknessModifiers>(
                Models.Agents.AgentAttributeType.SicknessSpreadingThroughInteractions,
                nameof(SicknessSpreadingProbabilityOffset),
                m => m.SicknessSpreadingProbabilityOffset);
        
        /// <summary>
        /// The result is recalculated from the base through Calculate each time it is read. It is
        /// tagged so that a lower value counts as good.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float SicknessSpreadingProbabilityOffset => SicknessSpreadingProbabilityOffsetModifications.Calculate(sicknessSpreadingProbabilityOffset);
    }
}
