/*
 * Registers 1 as the medicine produced per percent of excavation progress, keyed by the perk id
 * and without restriction filters. GetModifications yields that same collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class PreservingStone : PerkDefinition
	{
		public override PerkType Type => PerkType.PreservingStone;

		/// <summary>
		/// Unlike the cost-lowering perks, this value is positive and is passed through unchanged.
		/// </summary>
		[SerializeField] private float medicineProducedPerPercentOfProgress = 1f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// The restriction arrays are not passed on, so the entry applies without agent,
			// quadrant or faction filters.
			modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications.Add(perkId, () => medicineProducedPerPercentOfProgress);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications;
		}
	}
}
