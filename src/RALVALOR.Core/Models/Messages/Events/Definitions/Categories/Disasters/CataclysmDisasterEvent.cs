/*
 * Starts the cataclysm disaster, which is tagged with DisasterType.Cataclysm. Its single option
 * converts agents that have the weird perk to the insane perk, then adds the cataclysm disaster
 * perk.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [Serializable]
    public class CataclysmDisasterEvent : DisasterEventDefinition
    {
        public override EventId Id => EventId.CataclysmDisaster;
        public override EventChainId EventChainId => EventChainId.CataclysmDisaster;
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One };

        public override DisasterType DisasterType => DisasterType.Cataclysm;

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.ConvertAgentsWithWeirdPerkToInsanePerk();
            effects.AddPerk(PerkType.CataclysmDisaster);
        }

        /// <summary>
        /// The body is empty, so this class undoes no perk or agent change when the disaster ends.
        /// EclipseDisasterEndEvent, by contrast, removes its perk in a separate triggered event.
        /// </summary>
        public override void EndDisaster(IEventEffects eventEffects) {}
    }
}
