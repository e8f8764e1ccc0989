/*
 * Defines a perk that lowers agent discontent by an amount that shrinks over time. Apply registers
 * a lambda under the perk id, so the value is recomputed whenever it is read. The three properties
 * at the end expose the serialized decay settings through IDecayablePerkDefinition.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class EclipseGratitudePerk : PerkDefinition, IDecayablePerkDefinition
	{
		public override PerkType Type => PerkType.EclipseGratitudePerk;

		[SerializeField] private float discontentModification = -15;
		[SerializeField] private int decayTimeInTicks = 480;
		[SerializeField] private float decayPerTimeUnit = 3f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// The lambda calls ticksActive on each evaluation instead of capturing a fixed count.
			// This lets the -15 base plus the result of Decay follow how long the perk has been
			// active.
			modifiers.Agent.Discontent.Modifications.Add(perkId, () => discontentModification + this.Decay(ticksActive()), agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Agent.Discontent.Modifications;
		}

		public float StartingValue => Math.Abs(discontentModification);
		public float DecayPerTimeUnit => decayPerTimeUnit;
		public int DecayTimeInTicks => decayTimeInTicks;
	}
}
