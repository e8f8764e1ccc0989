/*
 * Defines a two-option event in which a new group arrives at the fire. The event is gated on
 * elapsed time, fire size, an early-morning daylight window and spacing from the other
 * group-joining events. Option one takes the newcomers in at a cost of one stability, and option
 * two turns them away for one stability. The serialized fields hold the tunable thresholds and
 * spawn numbers these methods read.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.NewGroup
{
    using System;
    using Definitions;
    using Chains;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class NewGroup1Event : WeightedEventDefinition
    {
#region Fields

        /// <summary>
        /// Ticks that must pass before the event can appear; the check is strictly greater, so at
        /// exactly 1440 it is still blocked.
        /// </summary>
        [SerializeField] 
        private int timeInTicks = 1440;
        
        [SerializeField] 
        private int hourOfDayMin = 5;
        
        [SerializeField] 
        private int hourOfDayMax = 7;
        
        /// <summary>
        /// At its default of zero, the check only requires the fire radius to be above zero.
        /// </summary>
        [SerializeField] 
        private int fireRadius;
        
        [Header("Option One")]
        [SerializeField]
        private int agentsToSpawn = 2;

        [SerializeField]
        private float agentsToSpawnPerPopulation = 0.2f;

        [SerializeField]
        private int distanceOfSpawnPointFromTheFire = 20;
#endregion
#region Interface Implementation

        public override EventId Id => EventId.NewGroup1;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One, 
            EventOption.Two
        };

        public override EventChainId EventChainId => EventChainId.NewGroup1;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Each paired clause passes when EventWasShown for that event is false, or when its
            // 1440-tick overload returns true; all five clauses must pass, together with the time,
            // fire and daylight checks.
            if (environment.TimeInTicks > timeInTicks 
            && environment.FireRadius > fireRadius
            && environment.Hour >= hourOfDayMin
            && environment.Hour <= hourOfDayMax
            && environment.Sunlight > 0
            && (environment.EventWasShown(EventId.NewGroup2, 1440) || !environment.EventWasShown(EventId.NewGroup2))
            && (environment.EventWasShown(EventId.NewGroup3, 1440) || !environment.EventWasShown(EventId.NewGroup3))
            && (environment.EventWasShown(EventId.YellowGroupJoins, 1440) || !environment.EventWasShown(EventId.YellowGroupJoins))
            && (environment.EventWasShown(EventId.ImprovementGroupJoins, 1440) || !environment.EventWasShown(EventId.ImprovementGroupJoins))
            && (environment.EventWasShown(EventId.FreedomGroupJoins, 1440) || !environment.EventWasShown(EventId.FreedomGroupJoins)))
            {
                return environment.Agents.Any();
            }
            

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The spawn count grows with population. With 12 agents, 2 + floor(12 × 0.2) = 2 + 2 =
            // 4 agents spawn at distance 20 from the fire.
            effects.SpawnAgents(agentsToSpawn + Mathf.FloorToInt(environment.NumberOfAgents * agentsToSpawnPerPopulation), distanceOfSpawnPointFromTheFire);
            effects.DecreaseStability(1);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.IncreaseStability(1);
        }
 #endregion
    }
}
