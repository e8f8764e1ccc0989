/*
 * Registers -0.2 on the building-upgrade copper cost multiplier modifications under the perk id,
 * with no restriction filters. GetModifications yields the same collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class RefinedCopperworks : PerkDefinition
	{
		public override PerkType Type => PerkType.RefinedCopperworks;

		/// <summary>
		/// Kept positive and negated in Apply. The lambda re-reads it at each evaluation, so a
		/// larger value lowers the registered contribution further.
		/// </summary>
		[SerializeField] private float buildingUpgradeCopperCostMultiplierDecrease = 0.2f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.BuildingUpgrades.CopperCostsMultiplierModifications.Add(perkId, () => -buildingUpgradeCopperCostMultiplierDecrease);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.BuildingUpgrades.CopperCostsMultiplierModifications;
		}
	}
}
