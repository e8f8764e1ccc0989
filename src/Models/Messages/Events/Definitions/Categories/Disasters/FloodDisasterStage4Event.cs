/*
 * Defines a single-option event that belongs to the flood-stages chain and is fired by stage 4 of
 * the flood disaster. Choosing its option changes nothing, and its flood end callback is empty.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class FloodDisasterStage4Event : TriggeredEventDefinition, IHasDisasterEndCallback
    {
        public override EventId Id => EventId.FloodDisasterStage4;
        public override EventChainId EventChainId => EventChainId.FloodStages;
        
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One };
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        
        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The stage is matched by number, so this event is tied to stage 4 of the flood and to
            // no other stage or disaster.
            triggers.OnDisasterStage(DisasterType.Flood, stage: 4);
        }

        /// <summary>
        /// This event reports the flood disaster type, which its disaster end callback is linked
        /// to.
        /// </summary>
        public DisasterType DisasterType => DisasterType.Flood;

        public void OnDisasterEnd(IEventEffects effects)
        {
        }
    }
}
