/*
 * Holds offsets and multipliers that adjust interaction outcome weighting, each backed by a
 * serialized base value and a modifications object. Every public value property passes its base
 * value through Calculate on each read, so nothing is cached here. Each modifications object is
 * built from three things: an agent attribute type, the property name taken by nameof, and a
 * lambda reading that property back. This ties attribute, name and accessor together. The three
 * int offsets default to 0 and the four float multipliers to 1, the neutral values for adding and
 * for multiplying.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Result
{
    [Serializable]
    public class AgentInteractionResultModifiers
    {

        /// <summary>
        /// Unity matches serialized data by field name, so renaming any of these private fields
        /// drops the values saved in existing assets.
        /// </summary>
        [Header("Weight Offsets")]
        [SerializeField]
        private int negativeWeightOffset = 0;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int NegativeWeightOffset => NegativeWeightOffsetModifications.Calculate(negativeWeightOffset);

        /// <summary>
        /// This is a public field rather than a get-only property, as are the other modifications
        /// in this class. Assigning a new object here changes what NegativeWeightOffset calculates
        /// from.
        /// </summary>
        public ISinglePropertyIntModifications NegativeWeightOffsetModifications = new SinglePropertyIntModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultNegativeWeight, nameof(NegativeWeightOffset), m => m.NegativeWeightOffset);

        [SerializeField]
        private int neutralWeightOffset = 0;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int NeutralWeightOffset => NeutralWeightOffsetModifications.Calculate(neutralWeightOffset);

        public ISinglePropertyIntModifications NeutralWeightOffsetModifications = new SinglePropertyIntModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultNeutralWeight, nameof(NeutralWeightOffset), m => m.NeutralWeightOffset);

        [SerializeField]
        private int positiveWeightOffset = 0;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int PositiveWeightOffset => PositiveWeightOffsetModifications.Calculate(positiveWeightOffset);

        public ISinglePropertyIntModifications PositiveWeightOffsetModifications = new SinglePropertyIntModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultPositiveWeight, nameof(PositiveWeightOffset), m => m.PositiveWeightOffset);

        [Header("Individual Weights")]
        [SerializeField]
        private float agentOpinionWeightMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float AgentOpinionWeightMultiplier => AgentOpinionWeightMultiplierModifications.Calculate(agentOpinionWeightMultiplier);

        public ISinglePropertyFloatModifications AgentOpinionWeightMultiplierModifications = new SinglePropertyFloatModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultAgentOpinionWeight, nameof(AgentOpinionWeightMultiplier), m => m.AgentOpinionWeightMultiplier);

        [SerializeField]
        private float factionOpinionWeightMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float FactionOpinionWeightMultiplier => FactionOpinionWeightMultiplierModifications.Calculate(factionOpinionWeightMultiplier);

        public ISinglePropertyFloatModifications FactionOpinionWeightMultiplierModifications = new SinglePropertyFloatModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultFactionOpinionWeight, nameof(FactionOpinionWeightMultiplier), m => m.FactionOpinionWeightMultiplier);

        [SerializeField]
        private float personalityWeightMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float PersonalityWeightMultiplier => PersonalityWeightMultiplierModifications.Calculate(personalityWeightMultiplier);

        public ISinglePropertyFloatModifications PersonalityWeightMultiplierModifications = new SinglePropertyFloatModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultPersonalityWeight, nameof(PersonalityWeightMultiplier), m => m.PersonalityWeightMultiplier);

        /// <summary>
        /// Tolerance follows the same pattern as the other three multipliers: a base of 1, a
        /// Multiplicative attribute, and a modifications field tied to its own attribute type.
        /// </summary>
        [SerializeField]
        private float toleranceWeightMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ToleranceWeightMultiplier => ToleranceWeightMultiplierModifications.Calculate(toleranceWeightMultiplier);

        public ISinglePropertyFloatModifications ToleranceWeightMultiplierModifications = new SinglePropertyFloatModifications<AgentInteractionResultModifiers>(
            AgentAttributeType.InteractionResultToleranceWeight, nameof(ToleranceWeightMultiplier), m => m.ToleranceWeightMultiplier);
    }
}
