/*
 * A perk definition that, when applied, registers two philosophy modifications under the same perk
 * id. One raises the dominant axis effect strength multiplier by a serialized amount, 0.5 by
 * default. The other lowers the secondary axis multiplier, 0.25 by default. Both use the same
 * agent, philosophy, building, quadrant and faction restrictions, and GetModifications yields both
 * collections.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Four
{
	[Serializable]
	public class ActFourZeitgeist : PerkDefinition
	{
		[SerializeField] private float dominantAxisStrengthIncrease = 0.5f;
		[SerializeField] private float secondaryAxisStrengthDecrease = 0.25f;

		public override PerkType Type => PerkType.ActFourZeitgeist;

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
			// The dominant-axis value is added as is, so the default contributes +0.5.
			modifiers.Philosophies.DominantAxisEffectStrengthMultiplierModifications.Add(
				perkId,
				() => dominantAxisStrengthIncrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);

			// The secondary-axis value is negated, so the default contributes -0.25.
			modifiers.Philosophies.SecondaryAxisEffectStrengthMultiplierModifications.Add(
				perkId,
				() => -secondaryAxisStrengthDecrease,
				agentIdRestrictions,
				philosophicalGroupRestrictions,
				assignedBuildingRestrictions,
				quadrantRestrictions,
				factionRestrictions
			);
		}

		/// <summary>
		/// This yields both collections written by Apply, in the same order.
		/// </summary>
		public override IEnumerable<Modifications.IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Philosophies.DominantAxisEffectStrengthMultiplierModifications;
			yield return modifiers.Philosophies.SecondaryAxisEffectStrengthMultiplierModifications;
		}
	}
}
