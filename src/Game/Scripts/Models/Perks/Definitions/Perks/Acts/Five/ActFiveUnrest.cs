/*
 * A perk definition that, when applied, registers a panic positive-change multiplier modification
 * under the perk's id. The modification raises the multiplier by a serialized amount, 0.5 by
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
	public class ActFiveUnrest : PerkDefinition
	{
		[SerializeField] private float panicPositiveChangeMultiplierIncrease = 0.5f;

		public override PerkType Type => PerkType.ActFiveUnrest;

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
			// Unlike the other act-five perks, this value is not negated, because the perk raises
			// the multiplier by +0.5.
			modifiers.Panic.PositiveChangeMultiplierModifications.Add(
				perkId,
				() => panicPositiveChangeMultiplierIncrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);
		}

		public override IEnumerable<Modifications.IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Panic.PositiveChangeMultiplierModifications;
		}
	}
}
