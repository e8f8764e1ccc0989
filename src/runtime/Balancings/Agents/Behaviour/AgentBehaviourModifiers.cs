/*
 * Collects the tunable behaviour scores and flags of an agent. Each one pairs a serialized base
 * value, set in the Unity inspector, with a modifications object, and the public property returns
 * that base passed through the object's Calculate. Most properties recompute on every read, but
 * the retreat-to-light offset and the stay-out-of-water flag read from a CacheModifierCalculation
 * built in the constructor. Each modifications object gets an attribute type, the property name
 * through nameof, and a selector back to the property, so renaming a property keeps the name in
 * step. StayInLight is derived from two of the modified values rather than stored.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Behaviour
{
    [Serializable]
    public class AgentBehaviourModifiers
    {
        [SerializeField]
        private int panickingScoreOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int PanickingScoreOffset => PanickingScoreModifications.Calculate(panickingScoreOffset);

        /// <summary>
        /// A public field, so it can be reassigned from outside. The selector points at the
        /// modified property, not at the raw serialized field.
        /// </summary>
        public ISinglePropertyIntModifications PanickingScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(AgentAttributeType.Panicking,
                nameof(PanickingScoreOffset),
                m => m.PanickingScoreOffset);

        [SerializeField]
        private int runningAwayScoreOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int RunningAwayScoreOffset => RunningAwayScoreModifications.Calculate(runningAwayScoreOffset);

        public ISinglePropertyIntModifications RunningAwayScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(AgentAttributeType.RunningAway,
                nameof(RunningAwayScoreOffset),
                m => m.RunningAwayScoreOffset);

        [SerializeField]
        private int riotingScoreOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int RiotingScoreOffset => RiotingScoreModifications.Calculate(riotingScoreOffset);

        public ISinglePropertyIntModifications RiotingScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(AgentAttributeType.Rioting,
                nameof(RiotingScoreOffset),
                m => m.RiotingScoreOffset);

        
        
        [SerializeField]
        private int retreatToLightScoreOffset;

        /// <summary>
        /// Readonly and set only in the constructor; it wraps the lambda that feeds
        /// retreatToLightScoreOffset through RetreatToLightScoreModifications.
        /// </summary>
        private readonly CacheModifierCalculation<int> _retreatToLightScoreOffsetCache;

        /// <summary>
        /// Controls if an agent wants to stay in the light during the night.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int RetreatToLightScoreOffset => _retreatToLightScoreOffsetCache.Calculate();
        
        /// <summary>
        /// Keyed by TribeAttributeType rather than AgentAttributeType, unlike the score offsets
        /// above it.
        /// </summary>
        public ISinglePropertyIntModifications RetreatToLightScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(TribeAttributeType.RetreatToLight,
                nameof(RetreatToLightScoreOffset),
                m => m.RetreatToLightScoreOffset);

        
        
        [SerializeField]
        private bool stayOutOfWater;

        /// <summary>
        /// Same caching as the retreat-to-light offset, wrapping
        /// StayOutOfWaterModifications.Calculate(stayOutOfWater).
        /// </summary>
        private readonly CacheModifierCalculation<bool> _stayOutOfWaterCache;

        [Enabling(ModificationEffectTrend.Neutral)]
        public bool StayOutOfWater => _stayOutOfWaterCache.Calculate();

        public IBoolModifications StayOutOfWaterModifications =
            new BoolModifications<AgentBehaviourModifiers>(TribeAttributeType.StayOutOfWater,
                nameof(StayOutOfWater),
                m => m.StayOutOfWater);

        /// <summary>
        /// Field initializers run before this body, so both modifications objects already exist
        /// when the cache lambdas are created. The lambdas capture this and read the fields and
        /// modifications only when the cache evaluates them.
        /// </summary>
        public AgentBehaviourModifiers()
        {
            _retreatToLightScoreOffsetCache = new CacheModifierCalculation<int>(() => RetreatToLightScoreModifications.Calculate(retreatToLightScoreOffset));
            _stayOutOfWaterCache = new CacheModifierCalculation<bool>(() => StayOutOfWaterModifications.Calculate(stayOutOfWater));
        }

        [SerializeField]
        private bool cannotGoIntoShock;

        /// <summary>
        /// Determines wether an agent can die during starvation or I dying of sickness
        /// </summary>
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool CannotGoIntoShock => CannotGoIntoShockModifications.Calculate(cannotGoIntoShock);

        public IBoolModifications CannotGoIntoShockModifications =
            new BoolModifications<AgentBehaviourModifiers>(AgentAttributeType.CannotGoIntoShock,
                nameof(CannotGoIntoShock),
                m => m.CannotGoIntoShock
            );

        
        
        [SerializeField]
        private bool cannotPanic;

        /// <summary>
        /// If this is enabled the agent cannot have a panic score.
        /// </summary>
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool CannotPanic => CannotPanicModifications.Calculate(cannotPanic);

        public IBoolModifications CannotPanicModifications =
            new BoolModifications<AgentBehaviourModifiers>(AgentAttributeType.CannotPanic,
                nameof(CannotPanic),
                m => m.CannotPanic
            );

        /// <summary>
        /// True only when the modified retreat-to-light offset is above zero and the agent does not
        /// ignore the night horn. Offset 3 with IgnoresNightHorn false gives true, offset 3 with it
        /// true gives false, and an offset of 0 or below gives false either way.
        /// </summary>
        public bool StayInLight => RetreatToLightScoreOffset > 0 && !IgnoresNightHorn;

        [SerializeField]
        private int arguingScoreOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int ArguingScoreOffset => ArguingScoreModifications.Calculate(arguingScoreOffset);

        public ISinglePropertyIntModifications ArguingScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(AgentAttributeType.Arguing,
                nameof(ArguingScoreOffset),
                m => m.ArguingScoreOffset);

        [SerializeField]
        private int brawlingScoreOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int BrawlingScoreOffset => BrawlingScoreModifications.Calculate(brawlingScoreOffset);

        public ISinglePropertyIntModifications BrawlingScoreModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>(AgentAttributeType.Brawling,
                nameof(BrawlingScoreOffset),
                m => m.BrawlingScoreOffset);

        [SerializeField]
        private bool ignoresNightHorn;

        /// <summary>
        /// Read by StayInLight, so changing it also changes whether the agent stays in light.
        /// </summary>
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool IgnoresNightHorn => IgnoresNightHornModifications.Calculate(ignoresNightHorn);

        public IBoolModifications IgnoresNightHornModifications =
            new BoolModifications<AgentBehaviourModifiers>(AgentAttributeType.IgnoresNightHorn,
                nameof(IgnoresNightHorn),
                m => m.IgnoresNightHorn);

        
        
        [SerializeField]
        private int beingWeirdStep;

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public int BeingWeirdStep => BeingWeirdStepModifications.Calculate(beingWeirdStep);

        /// <summary>
        /// Uses the overload that takes a plain name string and no attribute type, and is tagged
        /// NotPlayerFacing.
        /// </summary>
        public ISinglePropertyIntModifications BeingWeirdStepModifications =
            new SinglePropertyIntModifications<AgentBehaviourModifiers>("BeingWeirdStep",
                m => m.BeingWeirdStep);
    }
}
