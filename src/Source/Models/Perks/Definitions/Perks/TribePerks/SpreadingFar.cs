/*
 * Registers one extra adjacent-quadrant sector to reveal on outpost setup and a -6 outpost caravan
 * capacity offset. Both are keyed by the perk id and carry no restriction filters.
 * GetModifications yields both collections in the same order Apply writes them.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class SpreadingFar : PerkDefinition
	{
		public override PerkType Type => PerkType.SpreadingFar;

		/// <summary>
		/// Negated in Apply, while the sector count below is added as given.
		/// </summary>
		[SerializeField] private int outpostCaravanCapacityDecrease = 6;
		[SerializeField] private int sectorsToExploreInAdjacentOutpostQuadrants = 1;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Quadrants.AdjacentQuadrantSectorsRevealedOnOutpostSetupModifications.Add(perkId, () => sectorsToExploreInAdjacentOutpostQuadrants);
			modifiers.Caravans.OutpostCaravanModifiers.CapacityOffsetModifications.Add(perkId, () => -outpostCaravanCapacityDecrease);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Quadrants.AdjacentQuadrantSectorsRevealedOnOutpostSetupModifications;
			yield return modifiers.Caravans.OutpostCaravanModifiers.CapacityOffsetModifications;
		}
	}
}
