using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.PersonalityPerks.SingleTraitPerks
{
    /// <summary>
    /// Personality perk for agents with conscientiousness exactly 3. It adds to the task production
    /// outcome of three buildings: the stone pit, the lumber camp and the copper ore mine. Apply
    /// registers one getter per building under the perk id, with the same restriction arrays each
    /// time. GetModifications yields the three collections in the same order.
    /// </summary>
    [Serializable]
    public class ReliableWorker : PerkDefinition, IPersonalityPerkDefinition
    {
        /// <summary>
        /// Default 0.2, used only by the stone pit addition. It is read through a lambda, so
        /// inspector edits reach later evaluations.
        /// </summary>
        [SerializeField]
        private float agentStoneProductionIncrease = 0.2f;

        /// <summary>
        /// Both the lumber camp addition and the copper ore mine addition in Apply read this field,
        /// so changing it changes both.
        /// </summary>
        [SerializeField]
        private float agentWoodProductionIncrease = 0.2f;

        public override PerkType Type => PerkType.ReliableWorker;

        public bool Matches(IBasicTraits basicTraits)
        {
            // Exact match only: a conscientiousness of 2 does not qualify.
            return basicTraits.Conscientiousness.Value == 3;
        }
        
        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            modifiers.Buildings.StonePit.Task.ProductionOutcomeModifications.Add(perkId,
                () => agentStoneProductionIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            
            modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications.Add(perkId,
                () => agentWoodProductionIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            
            modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications.Add(perkId,
                () => agentWoodProductionIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // These are the three collections Apply adds to, one for each building, in the order
            // Apply uses.
            yield return modifiers.Buildings.StonePit.Task.ProductionOutcomeModifications;
            yield return modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications;
            yield return modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications;
        }
    }
}
