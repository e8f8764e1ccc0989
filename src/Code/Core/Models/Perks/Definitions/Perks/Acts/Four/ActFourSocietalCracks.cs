/*
 * Defines a perk that lowers the cohesion offset. It adds a constant negative entry, keyed by the
 * perk id and carrying all the caller's restrictions, to the cohesion offset modifications, and
 * GetModifications returns only that collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Four
{
    [Serializable]
    public class ActFourSocietalCracks : PerkDefinition
    {
        [SerializeField] private int cohesionThresholdDecrease = 30;

        public override PerkType Type => PerkType.ActFourSocietalCracks;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda negates the field on each call, so the default 30 contributes -30.
            // ticksActive is ignored, so the value does not change however long the perk is
            // active.
            modifiers.Cohesion.CohesionOffsetModifications.Add(perkId,
                () => -cohesionThresholdDecrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Cohesion.CohesionOffsetModifications;
        }
    }
}
