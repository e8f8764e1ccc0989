/*
 * Defines an opinion-spawn event in which a group with a preset outlook joins. It shares the time,
 * fire, early-morning daylight and group-spacing gates of the group events. Accepting spawns
 * agents with a sleep-need adjustment and faction opinions favouring Improvement over Protection,
 * and declining applies no effect.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    using System;
    using Definitions;
    using Chains;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using Attributes;
    using Factions;

    [Serializable]
    public class ImprovementGroupJoins : WeightedEventDefinition
    {
#region Fields

        [SerializeField] 
        private int hourOfDayMin = 5;
        
        [SerializeField] 
        private int hourOfDayMax = 7;

        /// <summary>
        /// Unlike the strict time checks in the group events, this minimum is inclusive, so the
        /// event can appear at exactly 2400 ticks.
        /// </summary>
        [SerializeField]
        private int minimumTicks = 2400;
        
        [Header("Conditions")]
        [SerializeField]
        private int fireRadius;

        [Header("New Agents")]
        [SerializeField]
        private int agentsToSpawn = 3;

        /// <summary>
        /// Sleep need value handed to the spawn call; it is negative by default.
        /// </summary>
        [SerializeField]
        private int sleepNeed = -3;
        
        [SerializeField]
        private int improvementOpinion = 10;
        
        /// <summary>
        /// Stored as a positive number and negated when passed to the spawn call, so the default
        /// gives newcomers -10 toward Protection.
        /// </summary>
        [SerializeField]
        private int protectionOpinion = 10;

        [SerializeField]
        private float agentsToSpawnPerPopulation = 0.2f;
        
        [SerializeField]
        private int distanceOfSpawnPointFromTheFire = 20;
#endregion
#region Interface Implementation

        public override EventId Id => EventId.ImprovementGroupJoins;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One, 
            EventOption.Two
        };

        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Each paired clause passes when the named event was never shown, or when its
            // 1440-tick EventWasShown check is true. The five other group-joining events are
            // checked, but this event is not checked against itself.
            if (environment.TimeInTicks >= minimumTicks
            && environment.FireRadius > fireRadius
            && environment.Hour >= hourOfDayMin
            && environment.Hour <= hourOfDayMax
            && environment.Sunlight > 0
            && (environment.EventWasShown(EventId.NewGroup1, 1440) || !environment.EventWasShown(EventId.NewGroup1))
            && (environment.EventWasShown(EventId.NewGroup2, 1440) || !environment.EventWasShown(EventId.NewGroup2))
            && (environment.EventWasShown(EventId.NewGroup3, 1440) || !environment.EventWasShown(EventId.NewGroup3))
            && (environment.EventWasShown(EventId.FreedomGroupJoins, 1440) || !environment.EventWasShown(EventId.FreedomGroupJoins))
            && (environment.EventWasShown(EventId.YellowGroupJoins, 1440) || !environment.EventWasShown(EventId.YellowGroupJoins)))
            {
                return environment.Agents.Any();
            }
            

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // With 15 agents, 3 + floor(15 × 0.2) = 6 agents spawn at distance 20, with Sleep -3,
            // Improvement +10 and Protection -10 passed as their parameters.
            effects.SpawnAgentsWithParameters(agentsToSpawn + Mathf.FloorToInt(environment.NumberOfAgents * agentsToSpawnPerPopulation),
                distanceOfSpawnPointFromTheFire,
                new Dictionary<NeedType, int>
                {
                    {NeedType.Sleep, sleepNeed}
                },
                new Dictionary<FactionType, int>
                {
                    {FactionType.Improvement, improvementOpinion},
                    {FactionType.Protection, -protectionOpinion}
                });
        }

        /// <summary>
        /// Turning the group away applies no effect.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
 #endregion
    }
}
