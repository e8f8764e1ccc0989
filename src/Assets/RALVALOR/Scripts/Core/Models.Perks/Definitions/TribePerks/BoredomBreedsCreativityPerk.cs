/*
 * Boredom breeds creativity tribe perk: for agents whose employment type is Unemployed, it adds
 * daily research-point production and lowers their interaction selection probability, both keyed
 * by the PerkId. Neither entry receives the restriction arrays; the employment type is the only
 * filter. GetModifications reports the two collections in Apply's order.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class BoredomBreedsCreativity : PerkDefinition
    {
        public override PerkType Type => PerkType.BoredomBreedsCreativity;
        
        [SerializeField]
        private float researchPointsForUnemployedAgentsPerDay = 1f;

        /// <summary>
        /// Stored as a positive amount and negated in Apply, so the default registers an offset of
        /// -0.8; entering a negative value here would register a positive offset instead.
        /// </summary>
        [SerializeField]
        private float interactionProbabilityDecrease = .8f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // GetFor(ResourceType.ResearchPoints) picks the research-point production collection,
            // and the default amount registered is 1 per day.
            modifiers.Agent.AutoResourceProduction.GetFor(ResourceType.ResearchPoints).DailyProductionAmountModifications.AddEmployment(
                perkId,
                () => researchPointsForUnemployedAgentsPerDay,
                AgentEmploymentType.Unemployed);
            
            modifiers.Agent.Interactions.Selection.ProbabilityOffsetModifications.AddEmployment(
                perkId,
                () => -interactionProbabilityDecrease,
                AgentEmploymentType.Unemployed);
        }
        
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.AutoResourceProduction.GetFor(ResourceType.ResearchPoints).DailyProductionAmountModifications;
            yield return modifiers.Agent.Interactions.Selection.ProbabilityOffsetModifications;
        }
    }
}
