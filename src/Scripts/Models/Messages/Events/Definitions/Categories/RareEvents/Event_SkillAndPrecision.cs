/*
 * Decides whether a copper-mining event can start, and grants the EfficientMines perk when option
 * one is picked. ConditionsFulfilled draws a random agent from those assigned to the copper ore
 * mine. It stores that agent in the context only if there are enough agents, enough elapsed ticks
 * and enough copper in storage. Option two applies no effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class SkillAndPrecision : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.SkillAndPrecision;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.SkillAndPrecision;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        #region Header Conditions
        
        [Header("Conditions")] [SerializeField] private int minimumAgents = 3;
        
        [SerializeField] private int minimumCopper = 20;
        
        [SerializeField] private int minimumTicks = 1440;
        #endregion
        
        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The draw happens before the other checks, so it runs even when the event is later
            // rejected. The null test below covers the case where no agent is picked, such as when
            // nobody is assigned to the mine.
            var selectedAgent = environment.Agents.Where(a => a.IsAssignedTo(BuildingType.CopperOreMine)).TakeRandomOne();

            // All thresholds are inclusive. With the defaults, 20 copper in storage passes and 19
            // fails.
            if (selectedAgent !=
                null && environment.Agents.Count() >= minimumAgents &&
                environment.TimeInTicks >= minimumTicks && environment.GetAmountInStorage(ResourceType.Copper) >= minimumCopper)
            {
                // The context's agent is set only when every condition holds, so a rejected check
                // leaves it unchanged.
                context.Agent = selectedAgent;
                return true;
            }
            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.EfficientMines);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}
