/*
 * Defines the second eclipse disaster event: its single option adds the second eclipse perk, which
 * SecondEclipseDisasterEndEvent removes. EndDisaster takes no action.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class SecondEclipseDisasterEvent : DisasterEventDefinition
    {
        public override EventId Id => EventId.SecondEclipseDisaster;
        public override EventChainId EventChainId => EventChainId.SecondEclipseDisaster;
        /// <summary>
        /// The array is created once and the same one is returned on each read.
        /// </summary>
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One};
        public override DisasterType DisasterType => DisasterType.SecondEclipse;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Each time this option is chosen it adds one perk, and the end event removes them all
            // together.
            effects.AddPerk(PerkType.SecondEclipseDisaster);
        }

        public override void EndDisaster(IEventEffects eventEffects)
        {
        }
    }
}
