/*
 * Cataclysm disaster perk: when applied under a PerkId, it switches on the insane-needs perk
 * modification, adds a sunlight offset and a shadow-death probability value filtered by the given
 * restrictions, and enables the cataclysm graphics profile. GetModifications reports the same four
 * collections in the order Apply fills them. The tunable numbers are Unity-serialized fields read
 * through lambdas. Each registered entry therefore sees the field's value whenever its delegate is
 * invoked, not the value at Apply time.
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
    public class CataclysmDisasterPerk : PerkDefinition
    {
        /// <summary>
        /// Ties this definition to the CataclysmDisaster member of PerkType.
        /// </summary>
        public override PerkType Type => PerkType.CataclysmDisaster;
        
        [SerializeField]
        private int sunlightOffset = -1;
        
        [SerializeField]
        private float shadowDeathProbabilityMultiplier = 1f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Enable takes only the perk id, so this toggle is not narrowed by any restriction
            // array; ticksActive is not used anywhere in Apply.
            modifiers.Agent.Needs.ApplyInsanePerkModification.Enable(perkId);
            
            modifiers.Light.SunlightOffsetModifications.Add(
                perkId,
                () => sunlightOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            // Receives the agent, philosophy, building and quadrant restrictions but not
            // factionRestrictions; the first lambda selects ProbabilityMultiplier as the target
            // member and the second supplies the number.
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(
                perkId,
                m => m.ProbabilityMultiplier,
                () => shadowDeathProbabilityMultiplier,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions);

            modifiers.GraphicsProfiles.CataclysmModifications.Enable(perkId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.ApplyInsanePerkModification;
            yield return modifiers.Light.SunlightOffsetModifications;
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.GraphicsProfiles.CataclysmModifications;
        }
    }
}
