/*
 * Offers a one-option event in the YBlessedByTheRain chain that follows YTheYellowDeath. It
 * qualifies once the FloodDisaster perk is inactive, YTheYellowDeath option two is recorded for
 * the 480 argument, and any agent exists. Its option then strips GreaterMushrooms perks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class YFadedYellowGlory : WeightedEventDefinition
    {
        public override EventId Id => EventId.YFadedYellowGlory;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.YBlessedByTheRain;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The checks short-circuit, so agents are only enumerated after both state checks
            // pass.
            if (environment.PerkIsActive(PerkType.FloodDisaster) ||
                !environment.EventWasShown(EventId.YTheYellowDeath, EventOption.Two, 480) ||
                !environment.Agents.Any())
            {
                return false;
            }

            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // No agent is involved, which is why ConditionsFulfilled leaves the context untouched.
            effects.RemoveAllPerks(PerkType.GreaterMushrooms);
        }
    }
}
