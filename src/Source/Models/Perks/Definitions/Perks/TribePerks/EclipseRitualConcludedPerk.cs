/*
 * Lowers fear by a starting offset of 20 that wears off over time. The starting value, the decay
 * rate and the duration are exposed through IDecayablePerkDefinition. Apply registers a lambda
 * that adds this.Decay of the current active ticks to -20 each time it is read, and
 * GetModifications yields the fear offset collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class EclipseRitualConcludedPerk : PerkDefinition, IDecayablePerkDefinition
	{
		public override PerkType Type => PerkType.EclipseRitualConcluded;

		[SerializeField] private int fearOffset = 20;
		[SerializeField] private int decayTimeInTicks = 20;
		[SerializeField] private float decayPerTimeUnit = 20f / 24f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// Example: if Decay returns 5 for the current ticks, the registered offset is -20 + 5
			// = -15, so the reduction shrinks as Decay grows.
			modifiers.Agent.Fear.FearOffsetModifications.Add(perkId, () => -fearOffset + this.Decay(ticksActive()), agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return  modifiers.Agent.Fear.FearOffsetModifications;
		}

		/// <summary>
		/// Reports the positive fearOffset, while Apply uses it negated.
		/// </summary>
		public float StartingValue => fearOffset;
		public float DecayPerTimeUnit => decayPerTimeUnit;
		public int DecayTimeInTicks => decayTimeInTicks;
	}
}
