/*
 * Defines a weighted event that fires once agents with the LowSpiritualWeird perk reach a
 * population-scaled threshold without outnumbering the other agents, after a minimum game time.
 * Every such agent is stored in the message context. Option one costs influence and is enabled
 * only when enough influence is stored. Option two makes every stored agent disappear, and option
 * three adds an OminousPreachers perk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdEvents
{
    [Serializable]
    public class NoEvilTooGreat : WeightedEventDefinition
    {
        public override EventId Id => EventId.NoEvilTooGreat;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.NoEvilTooGreat;

        [Header("Conditions")] 
        [SerializeField] private int minimumTicks = 24 * 60;
        /// <summary>
        /// The required count of agents with the perk is baseWeirdAgents plus the floor of the
        /// population times weirdAgentsPerPopulation.
        /// </summary>
        [SerializeField] private int baseWeirdAgents = 3;
        [SerializeField] private float weirdAgentsPerPopulation = 0.1f;

        [Header("Options")] 
        [SerializeField] private int influenceCost = 50;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            var weirdAgents = environment.Agents.Where(a =>
                environment.AgentHasPerk(a.Id, PerkType.LowSpiritualWeird)).ToArray();
            var notWeirdAgents = environment.Agents.Where(a =>
                !environment.AgentHasPerk(a.Id, PerkType.LowSpiritualWeird)).ToArray();
            // With 40 agents and the defaults, at least 3 + floor(40 * 0.1) = 7 agents must have
            // the perk. The event is also rejected when those agents outnumber the rest, so 21
            // such agents among 40 would fail.
            if (weirdAgents.Length < baseWeirdAgents + Mathf.FloorToInt(environment.NumberOfAgents * weirdAgentsPerPopulation) ||
                environment.TimeInTicks < minimumTicks ||
                weirdAgents.Length > notWeirdAgents.Length)
            {
                return false;
            }
            // Option two uses this list, so it holds exactly the agents with the perk at the
            // moment the conditions passed.
            context.Agents = weirdAgents;
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        /// <summary>
        /// Reads total influence without a quadrant and compares it with the same cost that option
        /// one removes.
        /// </summary>
        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Each agent stored in the conditions disappears with the default reason.
            context.Agents.ForEach(agent => effects.LetAgentDisappear(agent, DisappearingReason.Default));
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OminousPreachers);
        }
    }
}
