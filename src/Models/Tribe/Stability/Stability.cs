/*
 * Holds the tribe's stability as a base value shifted by modifier offsets and clamped to -3..3, or
 * 0..3 when modifiers forbid negatives. The InfluenceableValue base reads its cost multiplier,
 * flags and modification lists from the stability section of the shared Modifiers. Once
 * ApplyModification runs, the clamped value feeds back into other systems by shifting agent
 * discontent and scaling production outcome of all buildings. Only the unmodified base value is
 * persisted.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Stability
{
    public class Stability : InfluenceableValue, IStability, IModifiable
    {
        private const int MaxStability = 3;
        private const int MinStability = -3;

        public Stability(Modifiers modifiers, int value, int changeBaseCosts) : base(modifiers, value,
            changeBaseCosts)
        {
        }
        
        /// <summary>
        /// The upper bound is the constant, but the lower bound depends on the CannotBecomeNegative
        /// modifier, e.g. base -2 with offset 0 gives -2, or 0 when negatives are forbidden.
        /// </summary>
        public override int Value => Mathf.Clamp(BaseValue + Modifiers.Stability.StabilityOffset, MinValue, MaxStability);

        protected override float ChangeCostsMultiplier => Modifiers.Stability.ChangeCostsMultiplier;
        
        /// <summary>
        /// Higher stability lowers discontent, e.g. 2 gives -20 and -3 gives +30.
        /// </summary>
        public int DiscontentOffset => -10 * Value;

        private int MinValue => CannotBecomeNegative ? 0 : MinStability;

        public override bool CannotBecomeNegative => Modifiers.Stability.CannotBecomeNegative;
        
        public override bool ChangeCostsAgentLoss => Modifiers.Stability.ChangeCostsAgentLoss;

        public override IEnumerable<Modification> ValueModifications =>
            Modifiers.Stability.StabilityOffsetModifications.FindAll();

        public override IEnumerable<Modification> ChangeCostsModifications =>
            Modifiers.Stability.ChangeCostsMultiplierModifications.FindAll();

        public override IEnumerable<Modification> CannotBecomeNegativeModifications =>
            Modifiers.Stability.CannotBecomeNegativeModifications.FindAll();

        public override IEnumerable<Modification> ChangeCostsAgentLossModifications =>
            Modifiers.Stability.ChangeCostsAgentLossModifications.FindAll();

        /// <summary>
        /// Value is clamped to -3..3, so the listed cases cover every reachable value; 2 and 3 both
        /// give +25 percent.
        /// </summary>
        public float ProductionOutcomeChange => Value switch
        {
            -3 => -.5f,
            -2 => -.25f,
            -1 => -.1f,
            0 => 0f,
            1 => .1f,
            2 => .25f,
            3 => .25f,
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// Lists the same two collections that ApplyModification writes into.
        /// </summary>
        public IEnumerable<IModifications> Modifications
        {
            get
            {
                yield return Modifiers.Agent.Discontent.Modifications;
                yield return Modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
            }
        }

        /// <summary>
        /// Registers lambdas with this instance as key, so readers re-evaluate the current Value
        /// instead of a snapshot taken here.
        /// </summary>
        public void ApplyModification()
        {
            Modifiers.Agent.Discontent.Modifications.Add(this, () => DiscontentOffset);
            Modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.Add(this, () => ProductionOutcomeChange);
        }
        
        /// <summary>
        /// Stores BaseValue rather than Value, so modifier offsets are reapplied after loading
        /// instead of being baked in.
        /// </summary>
        public StabilityDto ToDto()
        {
            return new StabilityDto(BaseValue);
        }
    }
}
