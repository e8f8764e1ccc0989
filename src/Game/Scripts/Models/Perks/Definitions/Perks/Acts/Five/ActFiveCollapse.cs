/*
 * A perk definition that, when applied, registers a cohesion offset modification under the perk's
 * id. The modification lowers the offset by a serialized amount, 45 by default, for targets
 * matching the given agent, philosophy, building, quadrant and faction restrictions.
 * GetModifications yields the single collection it touches.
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
	public class ActFiveCollapse : PerkDefinition
	{
		[SerializeField] private int cohesionThresholdDecrease = 45;

		public override PerkType Type => PerkType.ActFiveCollapse;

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
			// The lambda reads the field each time it is invoked and negates it, so 45 becomes an
			// offset of -45.
			modifiers.Cohesion.CohesionOffsetModifications.Add(
				perkId,
				() => -cohesionThresholdDecrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);
		}

		public override IEnumerable<Modifications.IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Cohesion.CohesionOffsetModifications;
		}
	}
}
