/*
 * A perk definition that, when applied, registers an influence gain modification under the perk's
 * id. The modification targets the IncreaseOffset member and lowers it by a serialized amount, 25
 * by default, for targets matching the given restrictions. GetModifications yields the single
 * collection it touches.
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
	public class ActFiveLossOfControl : PerkDefinition
	{
		[SerializeField] private float influenceGainOffsetDecrease = 25f;

		public override PerkType Type => PerkType.ActFiveLossOfControl;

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
			// The selector picks IncreaseOffset as the modified member, and the negated lambda
			// turns the default 25 into -25.
			modifiers.InfluenceGain.Modifications.Add(
				perkId,
				m => m.IncreaseOffset,
				() => -influenceGainOffsetDecrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);
		}

		public override IEnumerable<Modifications.IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.InfluenceGain.Modifications;
		}
	}
}
