/*
 * Adds one production-time entry covering all buildings under the perk's id when the perk is
 * applied. It also reports that same modifications collection so callers can find where the perk
 * wrote. The restriction arrays from Apply are forwarded to the collection unchanged.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.InnerConflicts.ReligiousSchism.YellowGreen
{
    [Serializable]
    public class SunkenSpirit : PerkDefinition
    {
        public override PerkType Type => PerkType.SunkenSpirit;
        /// <summary>
        /// Unity serializes this private field, so 0.1 is only the default. The value is added as
        /// given, not negated as some other perks do.
        /// </summary>
        [SerializeField]
        private float productionReduction = 0.1f;
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The value is wrapped in a lambda, so the field is read each time the delegate runs
            // rather than once here.
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(perkId,
                () => productionReduction,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, 
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Must yield the same collection Apply writes to, so keep the two in step when changing
        /// the target.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
