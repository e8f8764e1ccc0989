/*
 * Defines the eclipse disaster event: its single option adds the eclipse perk, and EndDisaster
 * takes no action.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class EclipseDisasterEvent : DisasterEventDefinition
    {
        public override EventId Id => EventId.EclipseDisaster;
        public override EventChainId EventChainId => EventChainId.EclipseDisaster;
        
        /// <summary>
        /// An expression-bodied property returns a new one-element array on each read.
        /// </summary>
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One};
        public override DisasterType DisasterType => DisasterType.Eclipse;
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Each time this option is chosen it adds one eclipse perk.
            effects.AddPerk(PerkType.EclipseDisaster);
        }
        public override void EndDisaster(IEventEffects eventEffects)
        {
        }
    }
}
