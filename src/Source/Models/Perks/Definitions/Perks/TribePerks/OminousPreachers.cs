/*
 * Lowers spiritual need satisfaction from the spirit lodge ritual by registering -0.25 under the
 * perk id. The entry is filtered by the agent, philosophy, building, quadrant and faction
 * restrictions. GetModifications yields that same collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class OminousPreachers : PerkDefinition
	{
		public override PerkType Type => PerkType.OminousPreachers;

		/// <summary>
		/// Stored as a positive amount and negated by Apply, so raising the field deepens the
		/// reduction. The lambda reads it on each evaluation.
		/// </summary>
		[SerializeField] private float spiritualNeedSatisfactionDecrease = 0.25f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Buildings.SpiritLodge.Ritual.SpiritualNeedSatisfactionModifications.Add(perkId, () => -spiritualNeedSatisfactionDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Buildings.SpiritLodge.Ritual.SpiritualNeedSatisfactionModifications;
		}
	}
}
