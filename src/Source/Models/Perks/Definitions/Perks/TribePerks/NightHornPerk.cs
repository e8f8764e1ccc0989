/*
 * Adds a retreat-to-light score offset that grows from a minimum to a maximum as the perk stays
 * active, filtered by all five restriction arrays. The lambda recomputes the value from
 * ticksActive on every read, which is why ChangesEachTick reports true. GetModifications yields
 * the behaviour collection Apply writes to.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class NightHornPerk : PerkDefinition
	{
		/// <summary>
		/// All three default to 0 unless they are set in serialized data.
		/// </summary>
		[SerializeField]
		private int retreatToLightOffsetMin;
		[SerializeField]
		private int retreatToLightOffsetMax;
		[SerializeField]
		private int retreatToLightOffsetTicksToReachMax;

		public override PerkType Type => PerkType.NightHorn;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Agent.Behaviour.RetreatToLightScoreModifications.Add(perkId, () =>
			{
				// Gives the fraction of the ramp completed, clamped to 0..1. With min 2, max 10
				// and 100 ticks to reach max, 50 active ticks give 0.5 and a score of 2 + 8 × 0.5
				// = 6, while 150 ticks stay at 10.
				var weightForMax = Mathf.Clamp01((float)ticksActive() / retreatToLightOffsetTicksToReachMax);
				return Mathf.Clamp(Mathf.RoundToInt(retreatToLightOffsetMin + (retreatToLightOffsetMax - retreatToLightOffsetMin) * weightForMax), retreatToLightOffsetMin, retreatToLightOffsetMax);
			}, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Agent.Behaviour.RetreatToLightScoreModifications;
		}

		public override bool ChangesEachTick => true;
	}
}
