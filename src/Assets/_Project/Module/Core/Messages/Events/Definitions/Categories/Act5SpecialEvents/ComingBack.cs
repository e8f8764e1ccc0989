/*
 * Triggered event with a single option that fires at a fixed tick and, when that option is chosen,
 * destroys all outpost quadrants.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Act5SpecialEvents
{
    [Serializable]
    public class ComingBack : TriggeredEventDefinition
    {
        public override EventId Id => EventId.ComingBack;

        public override Models.Messages.Events.Chains.EventChainId EventChainId => Models.Messages.Events.Chains.EventChainId.ComingBack;

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One };

        [Header("Conditions")]
        [SerializeField] int displayedOnTick = 38879;

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // The only effect of the only offered option.
            effects.DestroyAllOutpostQuadrants();
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            triggers.OnTick(displayedOnTick);
        }
    }
}
