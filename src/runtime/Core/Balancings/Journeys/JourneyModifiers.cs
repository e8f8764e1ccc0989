/*
 * Journey modifiers for stats, travel and research points, plus a nested JourneyStateModifiers for
 * boolean journey state. Each public value reads its serialized base through its own
 * single-property modifications object, bound to a TribeAttributeType. The int offsets use the int
 * variant; the multipliers and the research gain use the float variant. All modification objects
 * are created by property initializers, so each getter can be read as soon as the object exists.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Journeys
{
    [Serializable]
    public class JourneyModifiers
    {
        /// <summary>
        /// Created when the field is initialised, so StateModifiers is not null on a new instance.
        /// </summary>
        [SerializeField] private JourneyStateModifiers stateModifiers = new JourneyStateModifiers();

        public JourneyStateModifiers StateModifiers => stateModifiers;

        #region Stats

        [Header("Stats")]
        [SerializeField]
        private int discontentOffset;

        /// <summary>
        /// The base defaults to 0, so with no modifications a journey adds no discontent offset.
        /// </summary>
        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int DiscontentOffset => DiscontentModifications.Calculate(discontentOffset);

        [SerializeField]
        private int fearOffset;

        /// <summary>
        /// Also 0 by default. Its modifications object is bound to TribeAttributeType.Fear.
        /// </summary>
        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int FearOffset => FearModifications.Calculate(fearOffset);

        #endregion

        #region Travel

        [Header("Travel")]
        [SerializeField]
        private float travelTimeMultiplier = 1f;

        /// <summary>
        /// The base is 1, a neutral multiplier, until modifications or the inspector change it.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float TravelTimeMultiplier => TravelTimeMultiplierModifications.Calculate(travelTimeMultiplier);

        [SerializeField]
        private float areaExplorationMultiplier = 1f;

        /// <summary>
        /// The base is 1 as well, so exploration area is unscaled by default.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float AreaExplorationMultiplier => AreaExplorationMultiplierModifications.Calculate(areaExplorationMultiplier);

        #endregion

        #region Research Points

        [Header("Research Points")]
        [SerializeField]
        private float researchPointGainPerSectorExplored;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float ResearchPointGainPerSectorExplored => ResearchPointGainPerSectorExploredModifications.Calculate(researchPointGainPerSectorExplored);

        #endregion

        /// <summary>
        /// Fear and discontent use the int variant to match their int base fields; the three
        /// multipliers and research gain below use the float variant.
        /// </summary>
        public ISinglePropertyIntModifications FearModifications { get; } = new SinglePropertyIntModifications<JourneyModifiers>(
            TribeAttributeType.Fear, nameof(FearOffset), m => m.FearOffset);

        public ISinglePropertyFloatModifications TravelTimeMultiplierModifications { get; } = new SinglePropertyFloatModifications<JourneyModifiers>(
            TribeAttributeType.JourneyTravelTime, nameof(TravelTimeMultiplier), m => m.TravelTimeMultiplier);

        public ISinglePropertyIntModifications DiscontentModifications { get; } = new SinglePropertyIntModifications<JourneyModifiers>(
            TribeAttributeType.Discontent, nameof(DiscontentOffset), m => m.DiscontentOffset);

        public ISinglePropertyFloatModifications AreaExplorationMultiplierModifications { get; } = new SinglePropertyFloatModifications<JourneyModifiers>(
            TribeAttributeType.JourneyAreaExploration, nameof(AreaExplorationMultiplier), m => m.AreaExplorationMultiplier);

        /// <summary>
        /// Uses its own attribute type for research gain during journeys. The lambda is split
        /// across lines but binds the getter like the others.
        /// </summary>
        public ISinglePropertyFloatModifications ResearchPointGainPerSectorExploredModifications { get; } = new SinglePropertyFloatModifications<JourneyModifiers>(
            TribeAttributeType.ResearchPointGainPerSectorExploredInJourney, nameof(ResearchPointGainPerSectorExplored),
            m => m.ResearchPointGainPerSectorExplored);
    }
}
