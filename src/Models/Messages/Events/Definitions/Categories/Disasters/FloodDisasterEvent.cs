/*
 * Defines the flood disaster event: its single option adds the flood perk, which the stage 6 flood
 * event removes in bulk, and EndDisaster takes no action.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class FloodDisasterEvent : DisasterEventDefinition
    {
        public override EventId Id => EventId.FloodDisaster;
        public override EventChainId EventChainId => EventChainId.FloodDisaster;
        
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One};
        public override DisasterType DisasterType => DisasterType.Flood;
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // FloodDisasterStage6Event removes every perk of this type, so adding it more than
            // once still leaves none after stage 6.
            effects.AddPerk(PerkType.FloodDisaster);
        }
        
        public override void EndDisaster(IEventEffects eventEffects)
        {
        }
    }
}
