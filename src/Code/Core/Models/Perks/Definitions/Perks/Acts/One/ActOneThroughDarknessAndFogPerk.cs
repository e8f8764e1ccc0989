/*
 * Defines a perk that changes shadow death probability by adding an entry to the shadow death
 * probability modifications, and reports that collection from GetModifications.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.One
{
    [Serializable]
    public class ActOneThroughDarknessAndFogPerk : PerkDefinition
    {
        /// <summary>
        /// Passed as is, so the default registers -0.3.
        /// </summary>
        [SerializeField] private float shadowDeathProbabilityMultiplier = -0.3f;

        public override PerkType Type => PerkType.ActOne_ThroughDarknessAndFog;

        public override void Apply(
            PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // This call takes a selector reading ProbabilityMultiplier and ends with
            // PerkType.EclipseDisaster where the other perks pass factionRestrictions, so the
            // caller's faction restrictions are not forwarded here. The agent, philosophy,
            // building and quadrant restrictions are passed through, and ticksActive is unused.
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(perkId,
                m => m.ProbabilityMultiplier,
                () => shadowDeathProbabilityMultiplier,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions,
                PerkType.EclipseDisaster);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
        }
    }
}
