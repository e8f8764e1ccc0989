/*
 * Defines the single-option panic event. It sorts agents by fear, gives the most fearful share a
 * running-away perk and every other agent a panicking perk, and then lowers tolerance by one.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RiotEvents
{
    [System.Serializable]
    public class PanicEvent : WeightedEventDefinition
    {
        public override EventId Id => EventId.PanicEvent;
        public override EventType Type => EventType.Panic;

        /// <summary>
        /// A fraction of the population, rounded up when applied.
        /// </summary>
        [Header("Riot Effects")]
        [SerializeField]
        private float percentageToDisappear = .1f;

        public override EventChainId EventChainId => EventChainId.PanicEvent;

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            var orderedAgents = environment.Agents.OrderByDescending(a => a.Fear.Value).ToArray();
            // For example, 25 agents times 0.1 is 2.5, which rounds up to 3 runners. With zero
            // agents both groups are empty.
            var runningAwayAgents = orderedAgents
                .Take(Mathf.CeilToInt(this.percentageToDisappear * orderedAgents.Length)).ToArray();
            // Filtering by membership keeps the remaining agents in fear order.
            var panickingAgents = orderedAgents.Where(a => !runningAwayAgents.Contains(a)).ToArray();
            effects.AddPerk(PerkType.RunningAwayPerk, runningAwayAgents);
            effects.AddPerk(PerkType.PanickingPerk, panickingAgents);
            effects.DecreaseTolerance(1);
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
    }
}
