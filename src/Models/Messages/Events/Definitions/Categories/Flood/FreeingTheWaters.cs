/*
 * Defines the second step of the flood chain started by FromTheDepthsTheyCome. It is eligible only
 * if that event is recorded as shown with option three, and it reuses the agent that event stored
 * in the chain context. It also needs the flood perk, enough discontented agents, enough agents
 * overall and enough flood barriers, and the chain agent must not have disappeared. On success,
 * the context holds a random discontented agent other than the chain agent together with the chain
 * agent. The only option makes both of them disappear and destroys flood barriers.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class FreeingTheWaters : WeightedEventDefinition
    {
        public override EventId Id => EventId.FreeingTheWaters;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.FloodFromTheDepthsTheyCome;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One};

        /// <summary>
        /// discontentRequirement has no initializer, so unless it is set in the inspector it is 0,
        /// and every agent whose discontent is at least 0 counts as discontented.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int discontentRequirement;

        [SerializeField]
        private int numberOfFloodBarriersRequired = 2;

        [SerializeField]
        private int minimumAgents = 4;

        [SerializeField]
        private int minimumDiscontentAgents = 2;

        [SerializeField]
        private int amountOfAgentsToDisappear = 2;

        [Header("Option 1")]
        [SerializeField]
        private int floodBarriersToDestroy = 2;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // This list is built before the checks run and excludes the chain agent by Equals. It
            // therefore holds only the other qualifying agents, and the random pick at the end
            // draws from it.
            var discontentAgents = environment.Agents.Where(agent => agent.Discontent.Value >= discontentRequirement)
                                              .Where(agent => !Equals(agent, eventChainContext.Agent))
                                              .ToList();
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            if (!environment.EventWasShown(EventId.FromTheDepthsTheyCome, EventOption.Three))
                return false;

            // This test and the minimumDiscontentAgents test below count the same set, which still
            // includes the chain agent. With the defaults of 2 and 2, both require at least two
            // agents at or above discontentRequirement.
            if (environment.Agents.Count(agent => agent.Discontent.Value >= discontentRequirement) < amountOfAgentsToDisappear)
                return false;

            // eventChainContext.Agent was set by FromTheDepthsTheyCome; if that agent has since
            // disappeared, this step is not offered.
            if (eventChainContext.Agent.IsDisappeared)
                return false;

            if (environment.Agents.Count(agent => agent.Discontent.Value >= discontentRequirement) < minimumDiscontentAgents)
                return false;

            if (environment.Agents.Count() < minimumAgents)
                return false;

            if (environment.GetNumberOfBuildings(BuildingType.FloodBarrier) < numberOfFloodBarriersRequired)
                return false;


            // Order of the list: the random discontented agent comes first and the chain agent
            // second.
            context.Agents = new List<Agent>
                             {
                                 discontentAgents.TakeRandomOne(), 
                                 eventChainContext.Agent
                             };
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Both listed agents disappear first, then floodBarriersToDestroy flood barriers (2 by
            // default) are destroyed at random.
            context.Agents.ForEach(agent => effects.LetAgentDisappear(agent, DisappearingReason.Default));
            effects.DestroyRandomBuildingsOfType(floodBarriersToDestroy, BuildingType.FloodBarrier);
        }
    }
}
