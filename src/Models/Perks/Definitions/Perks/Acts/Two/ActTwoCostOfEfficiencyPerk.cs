/*
 * Defines a perk that, once applied, registers a constant adjustment in the social need's
 * increase-interval modifications for the agents that the restriction arrays select. Apply adds
 * one lambda under perkId, and GetModifications yields exactly the collection that Apply adds to.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Two
{
    [Serializable]
    public class ActTwoCostOfEfficiencyPerk : PerkDefinition
    {
        /// <summary>
        /// The value is stored already negative (-0.2) and passed through unchanged. A positive
        /// value here would flip the sign of the registered adjustment.
        /// </summary>
        [SerializeField]
        private float socialNeedIncreaseIntervalMultiplierChange = -.2F;

        public override PerkType Type => PerkType.ActTwo_CostOfEfficiency;

        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The lambda reads the field each time it is invoked, so a value changed after Apply
            // shows up in later evaluations.
            modifiers.Agent.Needs.Social.NeedIncreaseIntervalModifications.Add(
                perkId,
                () => socialNeedIncreaseIntervalMultiplierChange,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Social.NeedIncreaseIntervalModifications;
        }
    }
}
