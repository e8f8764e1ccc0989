/*
 * Registers -0.35 on the herd respawn time multiplier under the perk id, filtered by the agent,
 * philosophy, building, quadrant and faction restrictions passed to Apply. GetModifications yields
 * that collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class RoyalProtection : PerkDefinition
	{
		public override PerkType Type => PerkType.RoyalProtection;

		/// <summary>
		/// Stored positive and negated in Apply, so raising it makes the registered contribution
		/// more negative.
		/// </summary>
		[SerializeField] private float herdRespawnTimeDecrease = 0.35f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Herd.RespawnTimeMultiplierModifications.Add(perkId, () => -herdRespawnTimeDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Herd.RespawnTimeMultiplierModifications;
		}
	}
}
