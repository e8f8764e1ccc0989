/*
 * Offers a two-option event on its own chain, gated on an active FloodDisaster perk and a minimum
 * agent count. ConditionsFulfilled stores a randomly drawn agent in context.Agent. Option one
 * grants the ComfortFromTheDeep perk, and option two changes nothing. As an
 * IHasDisasterEndCallback for the Flood disaster type, OnDisasterEnd removes ComfortFromTheDeep
 * perks again.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class TwistedReflections : WeightedEventDefinition, IHasDisasterEndCallback
    {
        /// <summary>
        /// Inspector-tunable threshold. The check is inclusive, so the default of 3 lets exactly 3
        /// agents pass and rejects 2.
        /// </summary>
        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 3;

        public override EventId Id => EventId.TwistedReflections;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.TwistedReflections;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The flood perk is tested first, so agents are only counted while it is active.
            if (!environment.PerkIsActive(PerkType.FloodDisaster) || environment.Agents.Count() < minimumAgents)
                return false;
            // The count check guarantees at least minimumAgents agents, so the draw has a
            // non-empty pool whenever minimumAgents is positive.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Paired with OnDisasterEnd below, which removes this perk type.
            effects.AddPerk(PerkType.ComfortFromTheDeep);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }

        public DisasterType DisasterType => DisasterType.Flood;

        /// <summary>
        /// Clears ComfortFromTheDeep by type with RemoveAllPerks, not just one instance.
        /// </summary>
        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.ComfortFromTheDeep);
        }
    }
}
