/*
 * Defines a four-choice rare event gated only on agent count and elapsed ticks, and it attaches no
 * context agent. The first three options each grant a different perk. Option four schedules
 * FallenExplorerContinuation, which reports the same FallenExplorer chain id, so the story goes on
 * in a follow-up message.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class FallenExplorer : WeightedEventDefinition
    {
        public override EventId Id => EventId.FallenExplorer;
        public override EventType Type => EventType.Regular;

        /// <summary>
        /// The agent count is compared strictly and the time inclusively; see ConditionsFulfilled.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 2;
        
        [SerializeField]
        private int minimumTicks = 1440;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two, EventOption.Three, EventOption.Four};
        public override EventChainId EventChainId => EventChainId.FallenExplorer;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // With the default minimumAgents of 2, at least three agents are needed. The negated
            // less-than lets exactly minimumTicks pass, e.g. 1440 ticks with the default.
            return (environment.Agents.Count() > this.minimumAgents && !(environment.TimeInTicks < this.minimumTicks));
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.RefinedCopperworks);
        }

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.AncientFormulas);
        }
        
        public override void OptionThreeSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.AdvancedTools);
        }
        
        public override void OptionFourSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // This is the only option that grants no perk here. It queues the continuation event
            // through effects and passes 0 as the second argument.
            effects.ScheduleEvent(EventId.FallenExplorerContinuation, 0);
        }
    }
}
