/*
 * Defines a regular weighted event that needs a random agent working at the excavation, enough
 * agents overall and enough elapsed ticks. Option one grants a perk, and option two does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class WhatsLeftBehind : WeightedEventDefinition
    {
        public override EventId Id => EventId.WhatsLeftBehind;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.WhatsLeftBehind;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        [Header("Conditions")]

        [SerializeField]
        private int minimumAgents = 3;

        [SerializeField]
        private int minimumTicks = 1440;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            var agent = environment.Agents
                .Where(a => a.IsAssignedTo(BuildingType.Excavation))
                .TakeRandomOne();

            // The null check rejects when no excavation agent was found. The count is over all
            // agents, not only excavators, so one excavator among three agents at tick 1440
            // qualifies.
            if (agent == null || environment.Agents.Count() < minimumAgents ||
                environment.TimeInTicks < minimumTicks)
            {
                return false;
            }

            // The agent is stored in the context, although neither option shown reads it.
            context.Agent = agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // The perk is unscoped and costs nothing.
            effects.AddPerk(PerkType.CopperStripping);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
        }
    }
}
