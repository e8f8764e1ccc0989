/*
 * Defines a perk that cuts production outcome for all buildings by a fraction that decays in steps
 * with active time, ending at zero instead of changing sign. Apply registers the live formula
 * under the perk id, and GetModifications lists the collections the perk reports.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class EclipseRegretPerk : PerkDefinition, IDecayablePerkDefinition
	{
		public override PerkType Type => PerkType.EclipseRegretPerk;

		[SerializeField] private float productionModification = -0.1f;
		[SerializeField] private int decayTimeInTicks = 480;
		[SerializeField] private float decayPerTimeUnit = 0.01f;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// Decay moves in whole units because ticksActive() / decayTimeInTicks is integer
			// division. At 960 ticks, 2 units give 0.1 - 0.02 = 0.08, which yields -0.08. From
			// about 4800 ticks on, Math.Max holds the magnitude at zero. decayTimeInTicks must be
			// nonzero.
			modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.Add(
				perkId, () => Math.Sign(productionModification) * Math.Max(0f, Math.Abs(productionModification) - decayPerTimeUnit * (ticksActive() / decayTimeInTicks)), agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Agent.Discontent.Modifications;
			yield return modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
		}

		public float StartingValue => Math.Abs(productionModification);
		public float DecayPerTimeUnit => decayPerTimeUnit;
		public int DecayTimeInTicks => decayTimeInTicks;
	}
}
