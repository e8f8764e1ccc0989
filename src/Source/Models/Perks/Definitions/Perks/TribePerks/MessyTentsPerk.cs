/*
 * Adds 0.15 to the tent sleeping-task sleeping time, keyed by the perk id, for agents that match
 * the passed agent, philosophy, building, quadrant and faction restrictions. GetModifications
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
	public class MessyTentsPerk : PerkDefinition
	{
		public override PerkType Type => PerkType.TentMessyTents;

		/// <summary>
		/// Passed through as a positive value and not negated, so it raises the sleeping time
		/// modification rather than lowering it.
		/// </summary>
		[SerializeField] private float sleepingTimeModification = 0.15f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(perkId, () => sleepingTimeModification, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
		}
	}
}
