/*
 * Calm after the storm tribe perk: it has no tunable fields and only enables the panic
 * AppliesEffectsOnEndModifications toggle under the given PerkId, ignoring ticksActive and every
 * restriction array. GetModifications reports that single collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class CalmAfterTheStorm : PerkDefinition
    {
        public override PerkType Type => PerkType.CalmAfterTheStorm;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Enable takes only the perk id, so the toggle is keyed to this perk alone and not
            // narrowed to any agents, buildings, quadrants or factions.
            modifiers.Panic.AppliesEffectsOnEndModifications.Enable(perkId);
        }
        
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Panic.AppliesEffectsOnEndModifications;
        }
    }
}
