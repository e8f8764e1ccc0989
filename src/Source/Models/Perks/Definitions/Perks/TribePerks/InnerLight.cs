/*
 * Raises the panic threshold offset by 25, keyed by the perk id, for agents matching the given
 * agent, philosophy, building, quadrant and faction restrictions. Apply registers a method group
 * rather than a lambda, and GetModifications yields the same collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class InnerLight : PerkDefinition
	{
		public override PerkType Type => PerkType.InnerLight;

		[SerializeField] private int panicThresholdIncrease = 25;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Panic.ThresholdOffsetModifications.Add(perkId, GetPanicThresholdIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Panic.ThresholdOffsetModifications;
		}

		/// <summary>
		/// Converts the int field to float for the modification. The field is read on each call, so
		/// later changes to it are seen.
		/// </summary>
		private float GetPanicThresholdIncrease()
		{
			return panicThresholdIncrease;
		}
	}
}
