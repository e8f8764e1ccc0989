/*
 * Switches on the stability agent-loss change-cost modification for this perk id instead of adding
 * a value, so the perk has no tunable fields. GetModifications yields that collection so it is
 * reported alongside the change Apply makes.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
	[Serializable]
	public class Decimation : PerkDefinition
	{
		public override PerkType Type => PerkType.Decimation;

		public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, Factions.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, Buildings.BuildingType[] assignedBuildingRestrictions, Quadrants.QuadrantId[] quadrantRestrictions, Factions.FactionType[] factionRestrictions)
		{
			// Enable takes only the id, so the restriction arrays play no part here.
			modifiers.Stability.ChangeCostsAgentLossModifications.Enable(perkId);
		}

		public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
		{
			yield return modifiers.Stability.ChangeCostsAgentLossModifications;
		}
	}
}
