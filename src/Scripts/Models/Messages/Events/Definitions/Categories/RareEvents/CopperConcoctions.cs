/*
 * Defines a two-choice rare event that becomes available once the settlement has enough agents,
 * enough tinkery workers and enough elapsed ticks. ConditionsFulfilled checks all three thresholds
 * together. When they pass, it stores a random tinkery worker in the message context as the agent
 * the event is about. Picking option one grants the AlchemicalCopper perk, and option two changes
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class CopperConcoctions : WeightedEventDefinition
    {
        public override EventId Id => EventId.CopperConcoctions;
        public override EventType Type => EventType.Regular;

        /// <summary>
        /// Thresholds tunable in the inspector. Each comparison below is inclusive, so a value
        /// equal to its threshold passes, e.g. exactly 5 agents with the defaults.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 5;

        [SerializeField]
        private int minimumTinkers = 3;
        
        [SerializeField]
        private int minimumTicks = 1440;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        public override EventChainId EventChainId => EventChainId.CopperConcoctions;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Materialised into an array so the length check and the random pick work on the same
            // set without enumerating Agents twice.
            var tinkers = environment.Agents.Where(a => a.IsAssignedTo(BuildingType.Tinkery)).ToArray();
            if (tinkers.Length >= this.minimumTinkers &&
                environment.Agents.Count() >= this.minimumAgents &&
                environment.TimeInTicks >= this.minimumTicks)
            {
                // Here the array holds at least minimumTinkers entries, so with a positive
                // threshold the pick draws from a non-empty set.
                context.Agent = tinkers.TakeRandomOne();
                return true;
            }

            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.AlchemicalCopper);

        /// <summary>
        /// Declining option: the empty body applies no effect.
        /// </summary>
        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }
    }
}
