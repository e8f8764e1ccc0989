/*
 * Registers a -0.1 contribution, keyed by the perk id and without restriction filters, to the
 * building-upgrade cost multiplier that is counted per unlocked category. GetModifications yields
 * the same collection Apply writes to, so the two must stay matched.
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
	public class FocusedResearch : PerkDefinition
	{
		public override PerkType Type => PerkType.FocusedResearch;

		/// <summary>
		/// Kept positive here and negated in Apply. The lambda reads it on each evaluation rather
		/// than copying it once.
		/// </summary>
		[SerializeField]
		private float upgradeCostReductionPerFullyUnlockedCategory = 0.1f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedCategoryModifications.Add(perkId, () => -upgradeCostReductionPerFullyUnlockedCategory);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedCategoryModifications;
		}
	}
}
