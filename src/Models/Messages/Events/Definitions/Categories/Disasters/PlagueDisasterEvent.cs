/*
 * Defines the plague disaster event with a single option that changes nothing. EndDisaster takes
 * no action either, so within this event the disaster has no effect on the game state.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class PlagueDisasterEvent : DisasterEventDefinition
    {
        public override EventId Id => EventId.PlagueDisaster;
        public override EventChainId EventChainId => EventChainId.PlagueDisaster;
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One};
        /// <summary>
        /// Plague is the disaster type that PlagueDisasterEndEvent's trigger refers to.
        /// </summary>
        public override DisasterType DisasterType => DisasterType.Plague;
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }

        public override void EndDisaster(IEventEffects eventEffects)
        {
        }
    }
}
