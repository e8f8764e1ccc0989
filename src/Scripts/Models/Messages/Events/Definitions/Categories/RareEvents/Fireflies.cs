/*
 * Defines a two-choice rare event that triggers when agents are asleep in tents, after a tick
 * threshold and with a minimum population. It attaches no context agent. Option one grants
 * NightStalkers together with the HuntersHall building type, and option two grants InnerLight.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class Fireflies : WeightedEventDefinition
    {
        public override EventId Id => EventId.Fireflies;
        public override EventType Type => EventType.Regular;

        /// <summary>
        /// Compared strictly, so the event needs more than this many ticks.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int timeInTicks = 1440;
        
        /// <summary>
        /// This value is compared against a whole count of sleeping agents, so with the default 0.3
        /// a single sleeping agent already passes.
        /// </summary>
        [SerializeField] 
        private float sleepingAgents = .3f;

        /// <summary>
        /// Declared as a float, so the integer agent count is widened for the comparison; with the
        /// default of 3, three agents are needed.
        /// </summary>
        [SerializeField] 
        private float minimumAgents = 3;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        public override EventChainId EventChainId => EventChainId.Fireflies;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // At exactly timeInTicks this fails; 1441 ticks passes with the default.
            if (environment.TimeInTicks > this.timeInTicks && environment.Agents.Count() >= minimumAgents)
            {
                // The count is taken at the moment of the check, from each agent's current
                // behaviour step.
                var agentsSleepingInTent = environment.Agents.Count(agent =>
                    agent.CurrentBehaviourStep == BehaviourStep.TentSleeping_Sleeping);
                return agentsSleepingInTent >= sleepingAgents;
            }

            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.NightStalkers, BuildingType.HuntersHall);

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.InnerLight);
    }
}
