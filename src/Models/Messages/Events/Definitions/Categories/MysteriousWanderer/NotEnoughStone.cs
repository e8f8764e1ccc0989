/*
 * Defines a scheduled MysteriousWanderer follow-up that, when stored stone is below 50, picks
 * amountOfAgentsToDisappear random agents and makes each of them disappear. The agents are chosen
 * in ConditionsFulfilled and kept in context.Agents, so OptionOneSelect acts on exactly the agents
 * named there.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MysteriousWanderer
{
    [System.Serializable]
    public class NotEnoughStone : EventDefinition, IScheduledEventDefinition
    {
        [SerializeField] private int amountOfAgentsToDisappear = 2;

        public override EventId Id => EventId.NotEnoughStone;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.MysteriousWanderer;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            var stoneAmountInStorage = environment.GetAmountInStorage(ResourceType.Stone);
            
            // Only stone below 50 triggers the event; at 50 or more the event is rejected and
            // context.Agents is not set.
            if (stoneAmountInStorage < 50f)
            {
                context.Agents = environment.Agents.TakeRandom(amountOfAgentsToDisappear);

                return true;
            }
            
            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Iterates over the stored selection rather than choosing again, so a fresh random
            // pick cannot change who disappears.
            context.Agents
                .ForEach(agent => effects.LetAgentDisappear(agent, DisappearingReason.Default));
        }
    }
}
