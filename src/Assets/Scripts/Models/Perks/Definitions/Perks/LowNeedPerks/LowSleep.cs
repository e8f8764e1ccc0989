/*
 * Grants a perk tied to the Sleep need that increases the agent's fear gain multiplier.
 * ShouldApply and ShouldRemove compare Sleep.Value against two separate thresholds.
 * ApplicationProbability and NeedType are exposed through ILowNeedPerkDefinition. Apply registers
 * one fear-gain entry, and GetModifications yields that collection.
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
    public class LowSleep : PerkDefinition, ILowNeedPerkDefinition
    {
        /// <summary>
        /// Removal needs Sleep.Value to climb back to this value (default 0), which sits above the
        /// application threshold. Values between the two, such as -1, neither apply nor remove the
        /// perk.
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
        /// Added to the fear gain multiplier as a positive entry, with a default of 1.
        /// </summary>
        [Header("Effects")]
        [SerializeField]
        private float fearGainMultiplierIncrease = 1f;

        public override PerkType Type => PerkType.LowSleep;

        public float ApplicationProbability => applicationProbability;

        public NeedType NeedType => NeedType.Sleep;

        public bool ShouldApply(AgentNeeds needs)
        {
            // The comparison is inclusive: with the default of -2, a Sleep value of exactly -2
            // qualifies.
            return needs.Sleep.Value <= perkApplicationThreshold;
        }

        public bool ShouldRemove(AgentNeeds needs)
        {
            return needs.Sleep.Value >= perkRemovalThreshold;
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
            // The lambda reads the field each time it is evaluated.
            modifiers.Agent.Fear.FearGainMultiplierModifications
                     .Add(perkId,
                          () => fearGainMultiplierIncrease,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearGainMultiplierModifications;
        }
    }
}
