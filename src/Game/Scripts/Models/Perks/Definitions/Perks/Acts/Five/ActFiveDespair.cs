/*
 * A perk definition that, when applied, registers a spiritual need increase interval modification
 * under the perk's id. The modification shortens the interval by a serialized amount, 0.75 by
 * default, for targets matching the given agent, philosophy, building, quadrant and faction
 * restrictions. GetModifications yields the single collection it touches.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Five
{
	[Serializable]
	public class ActFiveDespair : PerkDefinition
	{
		[SerializeField] private float spiritualNeedIncreaseIntervalDecrease = 0.75f;

		public override PerkType Type => PerkType.ActFiveDespair;

		public override void Apply(
			PerkId perkId,
			Modifiers modifiers,
			Func<int> ticksActive,
			int[] agentIdRestrictions,
			PhilosophyType[] philosophicalGroupRestrictions,
			BuildingType[] assignedBuildingRestrictions,
			QuadrantId[] quadrantRestrictions,
			FactionType[] factionRestrictions
		)
		{
			// The lambda reads the field on each invocation and negates it, so the default
			// contributes -0.75 to the interval.
			modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications.Add(
				perkId,
				() => -spiritualNeedIncreaseIntervalDecrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);
		}

		public override IEnumerable<Modifications.IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications;
		}
	}
}
