/*
 * Offers a one-option event in the GBlessedByTheRain chain that rewards the Green spiritual
 * upgrade tree. ConditionsFulfilled checks the chain history, a Spirit Lodge assignment and the
 * agent count, and writes nothing to the context. The option adds the serialized progress amount,
 * with no agent involved.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.SpiritualUpgrades;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class GPlayingWithPoison : WeightedEventDefinition
    {
        /// <summary>
        /// Inspector-tunable amount added to the Green tree. Serialized data replaces the default
        /// of 75.
        /// </summary>
        [Header("Spirit Progress Gained")] [SerializeField]
        private int spiritualProgress = 75;

        /// <summary>
        /// The check below is inclusive, so the default of 2 lets exactly 2 agents pass.
        /// </summary>
        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 2;

        public override EventId Id => EventId.GPlayingWithPoison;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.GBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Rejects unless GBlessedByTheRain option two is recorded for the 1440 argument, some
            // agent is assigned to a Spirit Lodge, and there are at least minimumAgents agents.
            // With the default, a single agent in a Spirit Lodge still fails.
            if (!environment.EventWasShown(EventId.GBlessedByTheRain, EventOption.Two, 1440) ||
                !environment.Agents.Any(agent => agent.IsAssignedTo(BuildingType.SpiritLodge)) ||
                environment.Agents.Count() < minimumAgents
            ) return false;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Uses the serialized spiritualProgress rather than a fixed number, so tuning happens
            // in data.
            effects.IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType.Green, spiritualProgress);
        }
    }
}
