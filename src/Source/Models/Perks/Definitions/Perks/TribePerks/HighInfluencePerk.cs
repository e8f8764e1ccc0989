/*
 * Raises the influence-gain offset by 0.25, minus a decay that depends on how long the perk has
 * been active. The settings are exposed through IDecayablePerkDefinition. Apply registers a lambda
 * on the IncreaseOffset part of the influence-gain modifications, filtered by the agent,
 * philosophy, building and quadrant restrictions, and GetModifications yields that collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class HighInfluencePerk : PerkDefinition, IDecayablePerkDefinition
	{
		public override PerkType Type => PerkType.HighInfluence;

		[SerializeField] private float influenceGainOffsetIncrease = 0.25f;
		[SerializeField] private float decayPerTimeUnit = 0.05f;
		[SerializeField] private int decayTimeInTicks = 480;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// Example: if Decay returns 0.05 for the current ticks, the increase is 0.25 - 0.05 =
			// 0.20. ticksActive is called anew each time the lambda runs.
			modifiers.InfluenceGain.Modifications.Add(perkId, m => m.IncreaseOffset, () => influenceGainOffsetIncrease - this.Decay(ticksActive()), agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.InfluenceGain.Modifications;
		}

		public float StartingValue => influenceGainOffsetIncrease;
		public float DecayPerTimeUnit => decayPerTimeUnit;
		public int DecayTimeInTicks => decayTimeInTicks;
	}
}
