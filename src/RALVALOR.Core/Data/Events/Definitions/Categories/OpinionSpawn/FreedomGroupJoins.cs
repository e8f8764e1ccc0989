/*
 * Defines an opinion-spawn event that offers to let a group of new agents join, inclined toward
 * Freedom and away from Control. ConditionsFulfilled checks only world state and sets nothing in
 * the context, and neither option reads the context. Option one spawns the group and option two
 * declines it.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    [System.Serializable]
    public class FreedomGroupJoins : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int fireRadius = 0;
        /// <summary>
        /// Both hour bounds are inclusive, so hours 5, 6 and 7 pass by default. Sunlight must also
        /// be above zero.
        /// </summary>
        [SerializeField] private int hourOfDayMin = 5;
        [SerializeField] private int hourOfDayMax = 7;
        [SerializeField] private int minimumTicks = 2400;
        
        [Header("New Agents")]
        [SerializeField] private int agentsToSpawn = 3;
        /// <summary>
        /// These values go straight to SpawnAgentsWithParameters in option one as the spawned
        /// agents' starting Food need and their Freedom and Control opinions.
        /// </summary>
        [SerializeField] private int foodNeed = -3;
        [SerializeField] private int freedomOpinion = 10;
        [SerializeField] private int controlOpinion = -5;
        [SerializeField] private float agentsToSpawnPerPopulation = 0.2f;
        [SerializeField] private int distanceOfSpawnPointFromTheFire = 20;
        
        public override EventId Id => EventId.FreedomGroupJoins;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.TimeInTicks >= minimumTicks &&
                environment.FireRadius>fireRadius &&
                environment.Hour >= hourOfDayMin && environment.Hour <= hourOfDayMax &&
                environment.Sunlight > 0 &&
                (environment.EventWasShown(EventId.NewGroup1, 1440) || !environment.EventWasShown(EventId.NewGroup1, 0)) &&
                (environment.EventWasShown(EventId.NewGroup2, 1440) || !environment.EventWasShown(EventId.NewGroup2, 0)) &&
                (environment.EventWasShown(EventId.NewGroup3, 1440) || !environment.EventWasShown(EventId.NewGroup3, 0)) &&
                (environment.EventWasShown(EventId.ImprovementGroupJoins, 1440) || !environment.EventWasShown(EventId.ImprovementGroupJoins, 0)) &&
                (environment.EventWasShown(EventId.YellowGroupJoins, 1440) || !environment.EventWasShown(EventId.YellowGroupJoins, 0)) &&
                environment.Agents.Any())
            {
                return true;
            }
            return false;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Group size is a base plus a share of the current population, rounded down. With 12
            // agents it is 3 + floor(2.4) = 5, and with 4 agents it is 3 + floor(0.8) = 3. The
            // group appears 20 units from the fire.
            effects.SpawnAgentsWithParameters(agentsToSpawn + Mathf.FloorToInt(environment.NumberOfAgents  * agentsToSpawnPerPopulation),
                distanceOfSpawnPointFromTheFire,new Dictionary<NeedType, int>()
            {
                { NeedType.Food, foodNeed }
            },new Dictionary<FactionType, int>()
            {
                { FactionType.Freedom, freedomOpinion },
                { FactionType.Control, controlOpinion }
            }, -1);
        }

        /// <summary>
        /// Declining the group leaves everything unchanged.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}
