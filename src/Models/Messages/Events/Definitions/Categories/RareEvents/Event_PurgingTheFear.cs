/*
 * Defines a two-option weighted event that requires minimumTicks elapsed and at least
 * minimumAgents agents assigned to the hunters' hall. On success it stores on the context a random
 * agent from the whole population, who need not be a hunter. Option one grants the
 * calm-after-the-storm perk; option two does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class PurgingTheFear : WeightedEventDefinition
    {
        #region Poperties

        public override EventId Id => EventId.PurgingTheFear;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.PurgingTheFear;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        #region Header Conditions
        
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;
        
        [SerializeField] private int minimumTicks = 1440;

        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Despite its name, minimumAgents counts only hunters' hall agents, not the total
            // population. For example, 3 hunters at 1440 ticks pass, while 2 hunters among 10
            // agents fail.
            if (environment.TimeInTicks < minimumTicks || environment.Agents.Count(agent => agent.IsAssignedTo(BuildingType.HuntersHall)) <
                minimumAgents)
            {
                return false;
            }

            // Draws from all agents rather than hunters. While minimumAgents is at least 1,
            // passing the check guarantees the population is non-empty.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.CalmAfterTheStorm);
        }

        /// <summary>
        /// Empty handler: choosing this option changes nothing.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}
