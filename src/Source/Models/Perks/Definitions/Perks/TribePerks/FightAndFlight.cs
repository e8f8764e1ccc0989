/*
 * Registers a -0.005 contribution, keyed by the perk id with no restriction filters, to the
 * shadow-death probability multiplier that is counted per point of tribe fear. GetModifications
 * yields the same collection Apply writes to.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class FightAndFlight : PerkDefinition
	{
		public override PerkType Type => PerkType.FightAndFlight;

		/// <summary>
		/// Stored positive and negated in Apply, so raising it lowers the registered contribution.
		/// The lambda reads the field on each evaluation.
		/// </summary>
		[SerializeField] private float shadowDeathDecreasePerFear = 0.005f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Death.ShadowDeath.ProbabilityMultiplierPerTribeFearOverTwentyFiveModifications.Add(perkId, () => -shadowDeathDecreasePerFear);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Death.ShadowDeath.ProbabilityMultiplierPerTribeFearOverTwentyFiveModifications;
		}
	}
}
