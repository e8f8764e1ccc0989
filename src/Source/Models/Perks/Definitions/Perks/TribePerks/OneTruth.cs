/*
 * Adds 0.35 to the Control philosophy's effect-strength multiplier that is counted per point of
 * negative tolerance, under the perk id and all five restriction filters. Apply and
 * GetModifications each look up the Control modifiers through GetModifiersFor, so both must name
 * the same philosophy type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class OneTruth : PerkDefinition
	{
		public override PerkType Type => PerkType.OneTruth;

		/// <summary>
		/// Added as given and not negated, so it raises the Control multiplier contribution.
		/// </summary>
		[SerializeField] private float controlEffectsIncrease = 0.35f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			modifiers.Philosophies.GetModifiersFor(Factions.Philosophical.PhilosophyType.Control).EffectStrengthMultiplierPerNegativeToleranceModifications.Add(perkId, () => controlEffectsIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Philosophies.GetModifiersFor(Factions.Philosophical.PhilosophyType.Control).EffectStrengthMultiplierPerNegativeToleranceModifications;
		}
	}
}
