using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.StartingChoice
{
    /// <summary>
    /// Starting-choice perk that lets the Tinkery ignore act requirements. It has no tunable
    /// fields. Apply enables one flag modification keyed only by the perk id, and GetModifications
    /// yields that same collection.
    /// </summary>
    [Serializable]
    public class AheadOfTheirTimePerk : PerkDefinition
    {
        public override PerkType Type => PerkType.AheadOfTheirTime;


        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // No restriction arrays are passed, so the flag is not limited by agent, philosophy,
            // building, quadrant or faction.
            modifiers.Buildings.Tinkery.IgnoresActRequirementsModifications.Enable(perkId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tinkery.IgnoresActRequirementsModifications;
        }
    }
}
