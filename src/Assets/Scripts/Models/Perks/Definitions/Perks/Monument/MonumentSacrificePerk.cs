/*
 * Grants a perk that lowers the shadow-death probability multiplier and increases movement time.
 * The shadow-death entry is added per agent with AddAgent and takes no restriction arrays. The
 * movement entry goes through Add with all five arrays. GetModifications yields both collections.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Balancings;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Monument
{
    [Serializable]
    public class MonumentSacrificePerk : PerkDefinition
    {
        /// <summary>
        /// Negated in Apply, so the default 1 becomes a -1 entry, matching the fixed -1 used by
        /// BeingWeird and LowSpiritualInsane.
        /// </summary>
        [SerializeField]
        private float shadowDeathProbabilityReduction = 1;

        /// <summary>
        /// A positive entry on movement time, with a default of 0.25.
        /// </summary>
        [SerializeField]
        private float movementTimeMultiplierIncrease = .25f;

        public override PerkType Type => PerkType.MonumentSacrifice;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            // AddAgent receives only the perk id, the selector and the value. None of the
            // restriction parameters reach this entry, so they narrow only the movement effect.
            modifiers.Death.ShadowDeath.ProbabilityModifications.AddAgent(perkId,
                                                                          m => m.ProbabilityMultiplier,
                                                                          () => - shadowDeathProbabilityReduction);
            
            modifiers.Agent.Movement.MovementTimeModifications
                     .Add(perkId,        
                          () => movementTimeMultiplierIncrease,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
        }
    }
}
