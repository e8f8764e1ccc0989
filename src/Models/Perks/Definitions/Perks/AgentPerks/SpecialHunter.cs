/*
 * Defines a perk that combines a fear reduction with two hunters' hall task adjustments, movement
 * time and production outcome, for agents matching the restrictions. Apply registers three lambdas
 * in three collections under the same perkId and the same restriction arrays. GetModifications
 * yields those three collections in the same order. Unlike LowAgentFearPerk, which targets the
 * same fear collection, this perk has no TimeInTicks.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    [Serializable]
    public class SpecialHunter : PerkDefinition
    {
        /// <summary>
        /// The value -50 is passed without negation and is ten times LowAgentFearPerk's -5 default.
        /// </summary>
        [SerializeField]
        private int agentFearOffset = -50;
        /// <summary>
        /// The value is registered as is (0.75). Skittish, by contrast, negates its movement time
        /// field before registering it.
        /// </summary>
        [SerializeField]
        private float agentMovementTime = .75F;
        /// <summary>
        /// The default is 0.2. It is added to the same kind of production outcome collection that
        /// ImaginativeTinker uses, but for the hunters' hall task.
        /// </summary>
        [SerializeField]
        private float agentFoodProductionIncrease = .2F;

        public override PerkType Type => PerkType.SpecialHunter;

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
            modifiers.Agent.Fear.FearOffsetModifications.Add(
                perkId,
                () => agentFearOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Buildings.HuntersHall.Task.MovementTimeModifications.Add(
                perkId,
                () => agentMovementTime,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications.Add(
                perkId,
                () => agentFoodProductionIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Buildings.HuntersHall.Task.MovementTimeModifications;
            yield return modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications;
        }
    }
}
