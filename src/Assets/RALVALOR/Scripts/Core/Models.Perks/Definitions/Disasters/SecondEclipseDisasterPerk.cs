/*
 * Second-eclipse disaster perk: adds agent fear and discontent offsets, a sunlight offset and a
 * shadow-death probability value, then enables the eclipse graphics profile, all keyed by the
 * PerkId passed to Apply. The fear, discontent and sunlight entries carry all five restriction
 * arrays. The shadow-death entry carries every one except factionRestrictions, so faction
 * filtering cannot narrow that entry here. GetModifications reports the five collections in
 * Apply's order.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Death.Shadow;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Disasters
{
    [Serializable]
    public class SecondEclipseDisasterPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.SecondEclipseDisaster;
        
        /// <summary>
        /// Fear +30 and discontent +20 go beyond what CataclysmDisasterPerk also sets: the same -1
        /// sunlight default, and a shadow-death value of 1.5 instead of 1.
        /// </summary>
        [SerializeField]
        private int agentFearOffset = 30;
        
        [SerializeField]
        private int agentDiscontentOffset = 20;
        
        [SerializeField]
        private int sunlightOffset = -1;
        
        [SerializeField]
        private float shadowDeathProbabilityMultiplier = 1.5f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Agent.Fear.FearOffsetModifications.Add(
                perkId,
                () => agentFearOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Agent.Discontent.Modifications.Add(
                perkId,
                () => agentDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Light.SunlightOffsetModifications.Add(
                perkId,
                () => sunlightOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            // The first lambda selects ProbabilityMultiplier as the member to modify; the second
            // returns the serialized 1.5 default or its edited value.
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(
                perkId,
                m => m.ProbabilityMultiplier,
                () => shadowDeathProbabilityMultiplier,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions);

            // Enable takes only the perk id, so the eclipse graphics profile is not filtered by
            // the restrictions; ticksActive goes unused.
            modifiers.GraphicsProfiles.EclipseModifications.Enable(perkId);
        }
        
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Light.SunlightOffsetModifications;
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.GraphicsProfiles.EclipseModifications;
        }
    }
}
