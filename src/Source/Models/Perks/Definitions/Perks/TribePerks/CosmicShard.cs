/*
 * Grants a +25 cohesion offset and a -0.75 contribution to tolerance change costs. Both are keyed
 * by the perk id and filtered by the same agent, philosophy, building, quadrant and faction
 * restrictions. Apply registers both entries, and GetModifications yields those two collections in
 * the same order.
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
	public class CosmicShard : PerkDefinition
	{
		public override PerkType Type => PerkType.CosmicShard;

		/// <summary>
		/// Added as an offset, unlike the tolerance value, which feeds a multiplier collection.
		/// </summary>
		[SerializeField]

		private int cohesionOffset = 25;
		[SerializeField]
		private float toleranceChangeMultiplier = 0.75f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Cohesion.CohesionOffsetModifications.Add(perkId, () => cohesionOffset, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
			// The multiplier is stored positive and negated here, so a larger serialized value
			// makes the registered contribution more negative.
			modifiers.Tolerance.ChangeCostsMultiplierModifications.Add(perkId, () => -toleranceChangeMultiplier, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Cohesion.CohesionOffsetModifications;
			yield return modifiers.Tolerance.ChangeCostsMultiplierModifications;
		}
	}
}
