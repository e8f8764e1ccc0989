/*
 * Offers a one-option event in the GBlessedByTheRain chain that follows GTheGreenDeath.
 * ConditionsFulfilled only reads state and writes nothing to the context, because the option acts
 * on perks and involves no agent.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class GFadedGreenGlory : WeightedEventDefinition
    {
        public override EventId Id => EventId.GFadedGreenGlory;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.GBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Any failing check rejects the event: an active FloodDisaster perk, no record of
            // GTheGreenDeath option two for the 480 argument, or an empty agent list.
            if (environment.PerkIsActive(PerkType.FloodDisaster) ||
                !environment.EventWasShown(EventId.GTheGreenDeath, EventOption.Two, 480) ||
                !environment.Agents.Any())
            {
                return false;
            }

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Clears GreaterToads perks by type, so no chosen agent is needed.
            effects.RemoveAllPerks(PerkType.GreaterToads);
        }
    }
}
