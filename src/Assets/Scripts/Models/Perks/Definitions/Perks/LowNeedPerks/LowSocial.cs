/*
 * Grants a perk tied to the Social need that lengthens agent movement time and production time in
 * all buildings. ShouldApply and ShouldRemove compare Social.Value with separate thresholds. Apply
 * adds two entries under the perk id. GetModifications yields both collections, listing movement
 * before production, which is the reverse of Apply's order.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LowNeedPerks
{
    [Serializable]
    public class LowSocial : PerkDefinition, ILowNeedPerkDefinition
    {
        /// <summary>
        /// Removal waits until Social.Value reaches this value (default 0). With the application
        /// threshold of -2, a value such as -1 leaves the perk's state unchanged.
        /// </summary>
        [SerializeField]
        private int perkRemovalThreshold = 0;
        
        [Header("Application")]
        [SerializeField]
        private int perkApplicationThreshold = -2;

        /// <summary>
        /// Exposed as ApplicationProbability, with a default of 0.1. Nothing inside this class
        /// reads it.
        /// </summary>
        [SerializeField]
        private float applicationProbability = .1f;

        /// <summary>
        /// A positive entry on movement time, with a default of 0.25.
        /// </summary>
        [Header("Effects")]
        [SerializeField]
        private float movementTimeIncrease = .25f;

        /// <summary>
        /// A positive entry on AllBuildings production time. DrivenByFear adds a negative entry to
        /// this same collection.
        /// </summary>
        [SerializeField]
        private float productionTimeIncrease = .25f;

        public override PerkType Type => PerkType.LowSocial;

        public float ApplicationProbability => applicationProbability;

        public NeedType NeedType => NeedType.Social;

        public bool ShouldApply(AgentNeeds needs)
        {
            // The comparison is inclusive: with the default threshold, a Social value of exactly
            // -2 already qualifies.
            return needs.Social.Value <= perkApplicationThreshold;
        }

        public bool ShouldRemove(AgentNeeds needs)
        {
            return needs.Social.Value >= perkRemovalThreshold;
        }

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            modifiers.Buildings.AllBuildings.ProductionTimeModifications
                     .Add(perkId,
                          () => productionTimeIncrease,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);

            modifiers.Agent.Movement.MovementTimeModifications
                     .Add(perkId,
                          () => movementTimeIncrease,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Movement.MovementTimeModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
