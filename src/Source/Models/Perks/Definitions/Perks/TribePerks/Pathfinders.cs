/*
 * Registers -0.25 on the journey travel time multiplier modifications under the perk id, with no
 * restriction filters. GetModifications yields the same collection Apply writes to.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class Pathfinders : PerkDefinition
	{
		public override PerkType Type => PerkType.Pathfinders;

		/// <summary>
		/// Stored positive and negated in Apply. The lambda reads the field each time, so a larger
		/// value lowers the registered contribution.
		/// </summary>
		[SerializeField] private float journeyTravelTimeMultiplierDecrease = 0.25f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Journey.TravelTimeMultiplierModifications.Add(perkId, () => -journeyTravelTimeMultiplierDecrease);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Journey.TravelTimeMultiplierModifications;
		}
	}
}
