/*
 * Holds the modifiers that shape opinion changes caused by agent interactions: an agent opinion
 * offset, a general faction opinion offset and multiplier, and one offset per spiritual and
 * philosophical faction. Every value is a serialized base, grouped in the Unity inspector by
 * Header, that its modifications object recomputes on each read. The per-faction objects share the
 * InteractionEffectFactionOpinion attribute type with the general faction offset and are told
 * apart by the FactionType passed first. GetFactionOffset is the lookup that turns a faction type
 * into its modified offset.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Effect
{
    [Serializable]
    public class AgentInteractionEffectModifiers
    {
        #region Agent

        /// <summary>
        /// Header only groups the fields under a label in the inspector; the zero initializer
        /// matches the C# default.
        /// </summary>
        [Header("Agent")]
        [SerializeField]
        private int agentOpinionChangeOffset = 0;

        /// <summary>
        /// Recomputed on every read from agentOpinionChangeOffset, with no caching as in the
        /// behaviour modifiers.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int AgentOpinionChangeOffset => AgentOpinionChangeOffsetModifications.Calculate(agentOpinionChangeOffset);

        /// <summary>
        /// Tied to InteractionEffectAgentOpinion; like the other modifications here, it is a public
        /// field and can be reassigned.
        /// </summary>
        public ISinglePropertyIntModifications AgentOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(AgentAttributeType.InteractionEffectAgentOpinion,
                nameof(AgentOpinionChangeOffset),
                m => m.AgentOpinionChangeOffset);

        #endregion

        #region Factions

        [Header("Factions")]
        [SerializeField]
        private int factionOpinionChangeOffset = 0;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int FactionOpinionChangeOffset => FactionOpinionChangeOffsetModifications.Calculate(factionOpinionChangeOffset);

        /// <summary>
        /// Has no faction type, so it is the general faction offset that shares
        /// InteractionEffectFactionOpinion with the six per-faction objects below.
        /// </summary>
        public ISinglePropertyIntModifications FactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(FactionOpinionChangeOffset),
                m => m.FactionOpinionChangeOffset);

        /// <summary>
        /// Defaults to 1f, while every offset here starts at zero.
        /// </summary>
        [SerializeField]
        private float factionOpinionChangeMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float FactionOpinionChangeMultiplier => FactionOpinionChangeMultiplierModifications.Calculate(factionOpinionChangeMultiplier);

        /// <summary>
        /// Tied to its own attribute type, InteractionEffectFactionOpinionMultiplier, separate from
        /// the offset's.
        /// </summary>
        public ISinglePropertyFloatModifications FactionOpinionChangeMultiplierModifications =
            new SinglePropertyFloatModifications<AgentInteractionEffectModifiers>(AgentAttributeType.InteractionEffectFactionOpinionMultiplier,
                nameof(FactionOpinionChangeMultiplier),
                m => m.FactionOpinionChangeMultiplier);

        #endregion

        #region Spiritual Factions

        /// <summary>
        /// The spiritual offsets cover only GreenFaith and YellowFaith; GetFactionOffset relies on
        /// exactly these two plus the four philosophical ones.
        /// </summary>
        [Header("Spiritual Faction offsets")]
        [SerializeField]
        private int greenSpiritualFactionOpinionChangeOffset;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int GreenSpiritualFactionOpinionChangeOffset => GreenSpiritualFactionOpinionChangeOffsetModifications.Calculate(greenSpiritualFactionOpinionChangeOffset);

        /// <summary>
        /// Uses the overload that takes a FactionType before the attribute type; GreenFaith is what
        /// sets it apart from the other faction offsets.
        /// </summary>
        public ISinglePropertyIntModifications GreenSpiritualFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.GreenFaith,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(GreenSpiritualFactionOpinionChangeOffset),
                m => m.GreenSpiritualFactionOpinionChangeOffset);

        [SerializeField]
        private int yellowSpiritualFactionOpinionChangeOffset;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int YellowSpiritualFactionOpinionChangeOffset => YellowSpiritualFactionOpinionChangeOffsetModifications.Calculate(yellowSpiritualFactionOpinionChangeOffset);

        /// <summary>
        /// Same shape as the green entry, with YellowFaith as the key.
        /// </summary>
        public ISinglePropertyIntModifications YellowSpiritualFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.YellowFaith,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(YellowSpiritualFactionOpinionChangeOffset),
                m => m.YellowSpiritualFactionOpinionChangeOffset);

        #endregion
        
        #region Philosophical Factions


        [Header("Philosophical Factions offset")]
        [SerializeField]
        private int protectionFactionOpinionChangeOffset;
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ProtectionFactionOpinionChangeOffset => ProtectionFactionOpinionChangeOffsetModifications.Calculate(protectionFactionOpinionChangeOffset);
        
        /// <summary>
        /// The philosophical faction offsets follow the spiritual pattern, keyed by FactionType
        /// Protection, Improvement, Freedom and Control.
        /// </summary>
        public ISinglePropertyIntModifications ProtectionFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.Protection,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(ProtectionFactionOpinionChangeOffset),
                m => m.ProtectionFactionOpinionChangeOffset);
        
        [SerializeField]
        private int improvementFactionOpinionChangeOffset;
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ImprovementFactionOpinionChangeOffset => ImprovementFactionOpinionChangeOffsetModifications.Calculate(improvementFactionOpinionChangeOffset);
        
        public ISinglePropertyIntModifications ImprovementFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.Improvement,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(ImprovementFactionOpinionChangeOffset),
                m => m.ImprovementFactionOpinionChangeOffset);
         
        [SerializeField]
        private int freedomFactionOpinionChangeOffset;
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int FreedomFactionOpinionChangeOffset => FreedomFactionOpinionChangeOffsetModifications.Calculate(freedomFactionOpinionChangeOffset);
        public ISinglePropertyIntModifications FreedomFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.Freedom,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(FreedomFactionOpinionChangeOffset),
                m => m.FreedomFactionOpinionChangeOffset);
        
        [SerializeField]
        private int controlFactionOpinionChangeOffset;
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ControlFactionOpinionChangeOffset => ControlFactionOpinionChangeOffsetModifications.Calculate(controlFactionOpinionChangeOffset);
        public ISinglePropertyIntModifications ControlFactionOpinionChangeOffsetModifications =
            new SinglePropertyIntModifications<AgentInteractionEffectModifiers>(FactionType.Control,
                AgentAttributeType.InteractionEffectFactionOpinion,
                nameof(ControlFactionOpinionChangeOffset),
                m => m.ControlFactionOpinionChangeOffset);
        
        /// <summary>
        /// Maps each of the six faction types to its modified offset property, so the result
        /// includes modifications rather than the raw serialized field; GreenFaith, for example,
        /// returns GreenSpiritualFactionOpinionChangeOffset.
        /// </summary>
        public int GetFactionOffset(FactionType factionType)
        {
            // Any other FactionType value, including any enum member without an arm here, throws
            // ArgumentOutOfRangeException. The general FactionOpinionChangeOffset is never
            // returned.
            return factionType switch
            {
                FactionType.GreenFaith => GreenSpiritualFactionOpinionChangeOffset,
                FactionType.YellowFaith => YellowSpiritualFactionOpinionChangeOffset,
                FactionType.Protection => ProtectionFactionOpinionChangeOffset,
                FactionType.Improvement => ImprovementFactionOpinionChangeOffset,
                FactionType.Freedom => FreedomFactionOpinionChangeOffset,
                FactionType.Control => ControlFactionOpinionChangeOffset,
                _ => throw new ArgumentOutOfRangeException(nameof(factionType), factionType, null)
            };
        }
        
        #endregion

    }
}
