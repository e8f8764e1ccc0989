/*
 * Registers a -0.15 contribution, keyed by the perk id, to the building-upgrade cost multiplier
 * that is counted per unlocked tier. Apply writes the entry and GetModifications yields the same
 * collection, so both must name the same target.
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
	public class ComprehensiveKnowledge : PerkDefinition
	{
		public override PerkType Type => PerkType.ComprehensiveKnowledge;

		/// <summary>
		/// Stored as a positive amount and negated in Apply. The lambda reads the field each time
		/// it is evaluated rather than copying it once.
		/// </summary>
		[SerializeField] private float upgradeCostReductionPerFullyUnlockedTier = 0.15f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// None of the restriction arrays are passed on, so the entry carries no agent,
			// philosophy, building, quadrant or faction filter.
			modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedTierModifications.Add(perkId, () => -upgradeCostReductionPerFullyUnlockedTier);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedTierModifications;
		}
	}
}
