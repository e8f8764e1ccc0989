/*
 * Opens the flood chain whose later step is FreeingTheWaters. While the flood perk is active and
 * the colony has enough agents, discontented agents and flood barriers, it picks a random agent at
 * or above discontentRequirement. That agent is stored in the chain context, where the follow-up
 * event reads it, and in the message context, which the options use. Option one makes the agent
 * disappear and option two lowers tolerance. Option three has no effect here but is the choice
 * FreeingTheWaters requires.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class FromTheDepthsTheyCome : WeightedEventDefinition
    {
        public override EventId Id => EventId.FromTheDepthsTheyCome;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.FloodFromTheDepthsTheyCome;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two, EventOption.Three};

        [Header("Conditions")]
        [SerializeField]
        private int discontentRequirement = 50;

        [SerializeField]
        private int minimumAgents = 3;

        [SerializeField]
        private int minimumDiscontentAgents = 1;

        [SerializeField]
        private int numberOfFloodBarriersRequired = 2;

        [Header("Option two")]
        [SerializeField]
        private int toleranceDecrease = 1;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            // The >= includes the boundary: with the default of 50, agents at 60, 50 and 30 give a
            // count of 2, which passes the minimum of 1.
            if (environment.Agents.Count(agent => agent.Discontent.Value >= discontentRequirement) < minimumDiscontentAgents)
                return false;

            if (environment.Agents.Count() < minimumAgents)
                return false;

            if (environment.GetNumberOfBuildings(BuildingType.FloodBarrier) < numberOfFloodBarriersRequired)
                return false;

            // The pool uses the same filter counted above, so it has at least
            // minimumDiscontentAgents members. This step runs last, so the chain context is
            // written only once the event qualifies.
            eventChainContext.Agent = environment.Agents.Where(agent => agent.Discontent.Value >= discontentRequirement).TakeRandomOne();
            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Removes the agent chosen during the condition check, which is the same agent stored
            // in the chain context.
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
        }


        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.DecreaseTolerance(toleranceDecrease);
        }


        /// <summary>
        /// Has no immediate effect; its consequence is that FreeingTheWaters checks for this event
        /// having been shown with option three.
        /// </summary>
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}
