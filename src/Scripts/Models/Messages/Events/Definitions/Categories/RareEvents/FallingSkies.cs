/*
 * Defines a two-choice rare event about a random spirit-lodge worker, which also requires enough
 * tinkery workers, total agents and elapsed ticks. ConditionsFulfilled gathers the shaman
 * candidate and the tinker count up front. It sets the context agent only when all four checks
 * pass. Option one grants TheUltimatePrice and option two grants PiecesOfTheSky.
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
    public class FallingSkies : WeightedEventDefinition
    {
        public override EventId Id => EventId.FallingSkies;
        public override EventType Type => EventType.Regular;

        /// <summary>
        /// Thresholds for the check below, all compared inclusively.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 5;
        
        [SerializeField]
        private int minimumTinkers = 2;
        
        [SerializeField]
        private int minimumTicks = 1440;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        public override EventChainId EventChainId => EventChainId.FallingSkies;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // A null result means no agent works at the spirit lodge, and the check below then
            // fails.
            var shaman = environment.Agents.Where(a => a.IsAssignedTo(BuildingType.SpiritLodge)).TakeRandomOne();
            // Tinkers are only counted here; the agent attached to the event is the shaman.
            var numberOfTinkers = environment.Agents.Count(a => a.IsAssignedTo(BuildingType.Tinkery));
            // With the defaults, the smallest passing case is one lodge worker, 2 tinkers, 5
            // agents in total and 1440 ticks.
            if (shaman != null && numberOfTinkers >= this.minimumTinkers &&
                environment.Agents.Count() >= this.minimumAgents &&
                environment.TimeInTicks >= this.minimumTicks)
            {
                context.Agent = shaman;
                return true;
            }

            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.TheUltimatePrice);

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.PiecesOfTheSky);
    }
}
