/*
 * Defines a two-choice rare event about any random agent, once population and elapsed ticks reach
 * their thresholds. Option one grants Pathfinders and option two grants RelicHunters.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class FleshMap : WeightedEventDefinition
    {
        public override EventId Id => EventId.FleshMap;
        public override EventType Type => EventType.Regular;

        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 3;
        
        [SerializeField]
        private int minimumTicks = 1440;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        public override EventChainId EventChainId => EventChainId.FleshMap;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Both thresholds are inclusive. For example, 3 agents at 1440 ticks pass, while 2
            // agents fail at any time.
            if (environment.Agents.Count() < this.minimumAgents || environment.TimeInTicks < this.minimumTicks)
            {
                return false;
            }
            // The population is at least minimumAgents here, so with a positive threshold the pick
            // draws from a non-empty set.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.Pathfinders);

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.RelicHunters);
    }
}
