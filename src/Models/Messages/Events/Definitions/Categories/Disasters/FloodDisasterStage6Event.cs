/*
 * Defines the flood-stages event fired by stage 6 of the flood disaster, and its single option
 * removes the flood perk that FloodDisasterEvent adds. It reports the flood disaster type, and its
 * disaster end callback is empty.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class FloodDisasterStage6Event : TriggeredEventDefinition, IHasDisasterEndCallback
    {
        public override EventId Id => EventId.FloodDisasterStage6;
        public override EventChainId EventChainId => EventChainId.FloodStages;
        
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One };
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // This removes every flood perk at once, so the perk goes away no matter how many
            // times the flood event added it.
            effects.RemoveAllPerks(PerkType.FloodDisaster);
        }
        
        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // Tied only to stage 6; the stage 2, 3 and 4 events share this chain but change
            // nothing when chosen.
            triggers.OnDisasterStage(DisasterType.Flood, stage: 6);
        }

        public DisasterType DisasterType => DisasterType.Flood;
        
        public void OnDisasterEnd(IEventEffects effects)
        {
        }
    }
}
