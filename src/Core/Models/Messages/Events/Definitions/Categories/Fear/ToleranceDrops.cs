/*
 * Triggers when Center storage has run out of food in act two or later and the colony has at least
 * three agents. The player can accept a drop in tolerance or pay influence to avoid it. The
 * conditions only read the environment and store nothing in the context, so both options act on
 * colony-wide values rather than on chosen agents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Fear
{
    [Serializable]
    public class ToleranceDrops : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;
        /// <summary>
        /// Food must be strictly below this value; with the default of 1, only a Center stock of 0
        /// or less qualifies.
        /// </summary>
        [SerializeField] private int lessFoodThan = 1;

        [Header("Option One")]
        [SerializeField] private int toleranceDrop = 1;

        [Header("Option Two")]
        [SerializeField] private int influenceCost = 50;

        public override EventId Id => EventId.ToleranceDrops;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.TolaranceDrops;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Only the Center quadrant's food amount is compared, and all three checks must pass.
            return environment.Agents.Count() >= minimumAgents &&
                   environment.CurrentAct >= Acts.ActId.Two &&
                   environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) < lessFoodThan;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // Lowers tolerance by toleranceDrop, which is 1 by default. This option has no cost
            // check, so it stays selectable when influence is short.
            effects.DecreaseTolerance(toleranceDrop);
        }

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(
                ResourceType.Influence,
                influenceCost);
        }

        public override bool OptionTwoConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Option two stays available only while Center influence covers the full cost; with
            // the default, 50 or more passes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }
    }
}
