/*
 * Modifiers for cohesion and the cohesion threshold. Each of the five public values passes its
 * serialized base to a dedicated modifications object on every read, so it changes as soon as that
 * object does. Those objects are created by property initializers, each keyed by a tribe
 * attribute, a property name and a selector for that same property. Cohesion and threshold each
 * get a multiplier and an offset registered under a shared attribute, while the outpost threshold
 * impact has only an int offset.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Cohesion
{
    [Serializable]
    public class CohesionModifiers
    {
        /// <summary>
        /// Multiplier bases default to 1 and offset bases to the int default of 0.
        /// </summary>
        [SerializeField]
        private float cohesionMultiplier = 1f;
        [SerializeField]
        private int cohesionOffset;
        [SerializeField]
        private float cohesionThresholdMultiplier = 1f;
        [SerializeField]
        private int cohesionThresholdOffset;
        [SerializeField]
        private int outpostThresholdMultiplierOffset;
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float CohesionMultiplier => CohesionMultiplierModifications.Calculate(cohesionMultiplier);
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int CohesionOffset => CohesionOffsetModifications.Calculate(cohesionOffset);
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float CohesionThresholdMultiplier => CohesionThresholdMultiplierModifications.Calculate(cohesionThresholdMultiplier);
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int CohesionThresholdOffset => CohesionThresholdOffsetModifications.Calculate(cohesionThresholdOffset);
        /// <summary>
        /// An int tagged Additive, registered under CohesionOutpostThresholdImpact rather than
        /// CohesionThreshold.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int OutpostThresholdMultiplierOffset =>
            OutpostThresholdMultiplierOffsetModifications.Calculate(outpostThresholdMultiplierOffset);
        
        /// <summary>
        /// The cohesion multiplier and offset share TribeAttributeType.Cohesion; the nameof
        /// argument tells apart which property each object targets.
        /// </summary>
        public ISinglePropertyFloatModifications CohesionMultiplierModifications { get; } = new SinglePropertyFloatModifications<CohesionModifiers>(
            TribeAttributeType.Cohesion, nameof(CohesionMultiplier), m => m.CohesionMultiplier);
        public ISinglePropertyIntModifications CohesionOffsetModifications { get; } = new SinglePropertyIntModifications<CohesionModifiers>(
            TribeAttributeType.Cohesion, nameof(CohesionOffset), m => m.CohesionOffset); 
        /// <summary>
        /// The threshold multiplier and offset likewise share CohesionThreshold and are told apart
        /// only by property name.
        /// </summary>
        public ISinglePropertyFloatModifications CohesionThresholdMultiplierModifications { get; } = new SinglePropertyFloatModifications<CohesionModifiers>(
            TribeAttributeType.CohesionThreshold, nameof(CohesionThresholdMultiplier), m => m.CohesionThresholdMultiplier);
        public ISinglePropertyIntModifications CohesionThresholdOffsetModifications { get; } = new SinglePropertyIntModifications<CohesionModifiers>(
            TribeAttributeType.CohesionThreshold, nameof(CohesionThresholdOffset), m => m.CohesionThresholdOffset);
        public ISinglePropertyIntModifications OutpostThresholdMultiplierOffsetModifications { get; } = new SinglePropertyIntModifications<CohesionModifiers>(
            TribeAttributeType.CohesionOutpostThresholdImpact, nameof(OutpostThresholdMultiplierOffset), m => m.OutpostThresholdMultiplierOffset);
    }
}
