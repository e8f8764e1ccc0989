/*
 * Defines a flood perk that registers two delegates under its perk id, both scoped by the same
 * five restriction arrays: a discontent offset for agents and a production outcome value for the
 * hunters hall task. GetModifications yields those two collections in the order Apply writes them.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.FloodPerks
{
    [Serializable]
    public class Mudfish : PerkDefinition
    {
        [Header("Production")]
        [SerializeField]
        private float agentFoodProductionIncrease = 0.5f;

        /// <summary>
        /// This is an int field, and GetAgentDiscontentOffset converts it to float, so the default
        /// 10 reaches the discontent collection as 10f.
        /// </summary>
        [Header("Discontent")]
        [SerializeField]
        private int agentDiscontentOffset = 10;

        public override PerkType Type => PerkType.Mudfish;

        /// <summary>
        /// Method groups are registered instead of captured values, so the collections see the
        /// field values current at evaluation time rather than the values current when Apply ran.
        /// </summary>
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
            modifiers.Agent.Discontent.Modifications.Add(
                perkId,
                this.GetAgentDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications.Add(
                perkId,
                this.GetAgentFoodProductionIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications;
        }

        private float GetAgentDiscontentOffset() =>
            this.agentDiscontentOffset;

        /// <summary>
        /// Returns the food production field unchanged, which is 0.5 by default.
        /// </summary>
        private float GetAgentFoodProductionIncrease() =>
            this.agentFoodProductionIncrease;
    }
}
