/*
 * Models the tribe's tolerance as an influenceable value whose effective value also depends on
 * tolerance modifiers. Tolerance also pushes a fear offset into the agent fear modifiers.
 * ApplyModification registers that offset as a lazy function, so fear follows whatever Value is
 * when the offset is read.
 */
using System.Collections.Generic;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Tolerance {
	public class Tolerance : InfluenceableValue, ITolerance, IModifiable {
	        /// <summary>
	        /// The effective value is capped at 3 and floored at 0 or -3. For example, base 2 plus
	        /// offset 2 gives 3, and base -2 with no offset under CannotBecomeNegative gives 0.
	        /// </summary>
	        public override int Value => Mathf.Clamp(BaseValue + Modifiers.Tolerance.ToleranceOffset, MinValue, 3);
	        protected override float ChangeCostsMultiplier => Modifiers.Tolerance.ChangeCostsMultiplier;
	        /// <summary>
	        /// Each tolerance point lowers fear by 10: Value 3 gives -30, and Value -2 gives +20.
	        /// </summary>
	        private int FearOffset => -10 * Value;
	        private int MinValue => CannotBecomeNegative ? 0 : -3;
	        public override bool CannotBecomeNegative => Modifiers.Tolerance.CannotBecomeNegative;
	        public override bool ChangeCostsAgentLoss => Modifiers.Tolerance.ChangeCostsAgentLoss;
	        public override IEnumerable<Modification> ValueModifications => Modifiers.Tolerance.ToleranceOffsetModifications.FindAll(true);
	        public override IEnumerable<Modification> ChangeCostsModifications => Modifiers.Tolerance.ChangeCostsMultiplierModifications.FindAll(true);
	        public override IEnumerable<Modification> CannotBecomeNegativeModifications => Modifiers.Tolerance.CannotBecomeNegativeModifications.FindAll(true);
	        public override IEnumerable<Modification> ChangeCostsAgentLossModifications => Modifiers.Tolerance.ChangeCostsAgentLossModifications.FindAll(true);
	        /// <summary>
	        /// Exposes the fear modification list that ApplyModification writes into.
	        /// </summary>
	        public IEnumerable<IModifications> Modifications {
		        get {
			        yield return Modifiers.Agent.Fear.FearOffsetModifications;
		        }
	        }

	        public Tolerance(Balancings.Modifiers modifiers, int value, int changeBaseCosts) : base(modifiers, value, changeBaseCosts) {
	        }
	        
	        public void ApplyModification() {
		        // This instance is passed with the function; the lambda reads Value on every
		        // evaluation, not once.
		        Modifiers.Agent.Fear.FearOffsetModifications.Add(this, () => FearOffset);
	        }

	        public ToleranceDto ToDto() {
		        return new ToleranceDto(BaseValue);
	        }
        }
}
