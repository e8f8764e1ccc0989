/*
 * Defines a two-option weighted event that requires at least two agents assigned to the tinkery
 * and minimumTicks elapsed. The check gathers the tinkery agents into an array once, then stores
 * one of them at random on the context as the featured agent. Each option grants a different perk
 * added without a building, and neither spends resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class PathToKnowledge : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.PathToKnowledge;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.PathToKnowledge;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        #region Header Conditions

        [Header("Conditions")] [SerializeField]
        private int minimumTicks = 1440;
        #endregion
        
        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // ToArray evaluates the filter once, so the length test and the random pick work on
            // the same set of agents.
            var tinkeryAgents = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.Tinkery)).ToArray();

            // The two-agent minimum is fixed in code, not serialized. A single tinkery agent
            // rejects the event regardless of time. The tick bound is inclusive.
            if (tinkeryAgents.Length < 2 || environment.TimeInTicks < minimumTicks)
            {
                return false;
            }

            // The array has at least two elements at this point, so the pick draws from a
            // non-empty set.
            context.Agent = tinkeryAgents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.FocusedResearch);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.ComprehensiveKnowledge);
        }
        #endregion
    }
}
