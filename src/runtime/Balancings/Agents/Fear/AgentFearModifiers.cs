/*
 * Holds the fear modifiers of an agent: a fear offset, a flag that disables fear, a gain
 * multiplier and, per medicine colour, a fear change on consumption. Each value is a serialized
 * base passed through its modifications object on every read. The three medicine entries are
 * FearChangeOnMedicineConsumptionModifiers instances, each built with its own attribute type so
 * their changes are modified separately.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Fear
{
    [Serializable]
    public class AgentFearModifiers
    {
        [SerializeField]
        private float agentFearOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public float FearOffset => FearOffsetModifications.Calculate(agentFearOffset);

        public ISinglePropertyFloatModifications FearOffsetModifications { get; } =
            new SinglePropertyFloatModifications<AgentFearModifiers>(AgentAttributeType.Fear,
                nameof(FearOffset),
                m => m.FearOffset);

        [SerializeField]
        private bool fearDisabled;

        [Enabling(ModificationEffectTrend.AlwaysGood)]
        public bool FearDisabled => FearDisabledModifications.Calculate(fearDisabled);

        public IBoolModifications FearDisabledModifications { get; } =
            new BoolModifications<AgentFearModifiers>(AgentAttributeType.FearDisabled,
                nameof(FearDisabled),
                m => m.FearDisabled);

        /// <summary>
        /// Defaults to 1f, unlike the other bases here, which default to zero or false.
        /// </summary>
        [SerializeField]
        private float fearGainMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float FearGainMultiplier => FearGainMultiplierModifications.Calculate(fearGainMultiplier);

        public ISinglePropertyFloatModifications FearGainMultiplierModifications { get; } =
            new SinglePropertyFloatModifications<AgentFearModifiers>(AgentAttributeType.FearGainMultiplier,
                nameof(FearGainMultiplier),
                m => m.FearGainMultiplier);


        #region Medicine Impacts

        /// <summary>
        /// Each medicine entry is created with a different attribute type; a new colour needs its
        /// own type, field and getter.
        /// </summary>
        [SerializeField]
        private FearChangeOnMedicineConsumptionModifiers fearChangeOnRedMedicineConsumption = new FearChangeOnMedicineConsumptionModifiers(AgentAttributeType.FearChangeOnRedMedicineConsumption);
        public FearChangeOnMedicineConsumptionModifiers FearChangeOnRedMedicineConsumption => fearChangeOnRedMedicineConsumption;

        [SerializeField]
        private FearChangeOnMedicineConsumptionModifiers fearChangeOnYellowMedicineConsumption = new FearChangeOnMedicineConsumptionModifiers(AgentAttributeType.FearChangeOnYellowMedicineConsumption);
        public FearChangeOnMedicineConsumptionModifiers FearChangeOnYellowMedicineConsumption => fearChangeOnYellowMedicineConsumption;

        [SerializeField]
        private FearChangeOnMedicineConsumptionModifiers fearChangeOnGreenMedicineConsumption = new FearChangeOnMedicineConsumptionModifiers(AgentAttributeType.FearChangeOnGreenMedicineConsumption);
        public FearChangeOnMedicineConsumptionModifiers FearChangeOnGreenMedicineConsumption => fearChangeOnGreenMedicineConsumption;

        #endregion
    }

    /// <summary>
    /// One fear change value whose modifications object depends on the attribute type passed in, so
    /// it is built in the constructor rather than by a field initializer.
    /// </summary>
    [Serializable]
    public class FearChangeOnMedicineConsumptionModifiers
    {
        /// <summary>
        /// ChangeModifications is get-only, so this is the only place it is assigned. The selector
        /// reads Change, the modified value, not the raw change field.
        /// </summary>
        public FearChangeOnMedicineConsumptionModifiers(AgentAttributeType agentAttributeType)
        {
            ChangeModifications =
                new SinglePropertyFloatModifications<FearChangeOnMedicineConsumptionModifiers>(agentAttributeType,
                nameof(Change),
                m => m.Change);
        }

        [SerializeField]
        private float change;

        public ISinglePropertyFloatModifications ChangeModifications { get; }

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public float Change => ChangeModifications.Calculate(change);
    }
}
