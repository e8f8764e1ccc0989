/*
 * Defines a larger two-option group-arrival event. It needs more elapsed time and a wider daylight
 * window than the first group event, and it is further gated by an environment flag and by spacing
 * from the second group event. Option one spawns newcomers scaled by population. Option two
 * instead costs food per current agent and is offered only if the center storage can pay it.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.NewGroup
{
    using System;
    using Definitions;
    using Chains;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using ResourceStorages;
    using Quadrants;

    [Serializable]
    public class NewGroup3Event : WeightedEventDefinition
    {
#region Fields

        [Header("Conditions")]
        [SerializeField] 
        private int timeInTicks = 1920;
        
        [SerializeField] 
        private int hourOfDayMin = 5;
        
        [SerializeField] 
        private int hourOfDayMax = 19;
        
        [SerializeField] 
        private int fireRadius;
        
        /// <summary>
        /// Tick window passed to the NewGroup2 check; this event passes that clause when the check
        /// succeeds or when NewGroup2 was never shown.
        /// </summary>
        [SerializeField] 
        private int timeSinceLastGroupEvent = 2400;
        
        [Header("New Agents")]
        [SerializeField]
        private int agentsToSpawn = 6;

        [SerializeField]
        private float agentsToSpawnPerPopulation = 0.2f;

        [SerializeField]
        private int distanceOfSpawnPointFromTheFire = 20;

        [Header("Options")]
        [SerializeField]
        private int foodCostPerAgent = 5;
#endregion
#region Interface Implementation

        public override EventId Id => EventId.NewGroup3;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One, 
            EventOption.Two
        };

        public override EventChainId EventChainId => EventChainId.NewGroup3;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.TimeInTicks > timeInTicks 
            && environment.FireRadius > fireRadius
            && environment.Hour >= hourOfDayMin
            && environment.Hour <= hourOfDayMax
            && environment.Sunlight > 0)
            {
                // The time, fire and daylight checks run first. Only then are the NewGroup2
                // spacing clause, the ShouldShowAdditionalGroupJoiningEvents flag and the presence
                // of at least one agent combined.
                return (environment.EventWasShown(EventId.NewGroup2, timeSinceLastGroupEvent)
                        || !environment.EventWasShown(EventId.NewGroup2))
                && environment.ShouldShowAdditionalGroupJoiningEvents
                && environment.Agents.Any();
            }

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // With 10 agents, 6 + floor(10 × 0.2) = 8 agents are spawned at distance 20.
            effects.SpawnAgents(agentsToSpawn + Mathf.FloorToInt(environment.NumberOfAgents * agentsToSpawnPerPopulation), distanceOfSpawnPointFromTheFire);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The cost is per existing agent and floored. With 7 agents, floor(5 × 7) = 35 food is
            // removed.
            effects.RemoveAmountFromStorage(ResourceType.Food, Mathf.FloorToInt(foodCostPerAgent * environment.NumberOfAgents));
        }

        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Uses the same formula as the removal, so the option is available only when the
            // center quadrant holds the full amount; the removal itself names no quadrant.
            return environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) >= Mathf.FloorToInt(foodCostPerAgent * environment.NumberOfAgents);
        }
 #endregion
    }
}
