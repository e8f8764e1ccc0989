/*
 * A single probability multiplier, base 1, that passes on every read through a single-property
 * modifications object keyed by TribeAttributeType.WaterDeath.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death.Water
{
	[Serializable]
	public class WaterDeathModifiers
	{
		[SerializeField]
		private float probabilityMultiplier = 1f;
		
		[Multiplicative(ModificationEffectTrend.NegativeIsGood)]
		public float ProbabilityMultiplier => ProbabilityModifications.Calculate(probabilityMultiplier);
		/// <summary>
		/// The selector points back at ProbabilityMultiplier, the same property whose getter calls
		/// this object.
		/// </summary>
		public ISinglePropertyFloatModifications ProbabilityModifications { get; } = new SinglePropertyFloatModifications<WaterDeathModifiers>(
            TribeAttributeType.WaterDeath, nameof(ProbabilityMultiplier), m => m.ProbabilityMultiplier);
	}
}
