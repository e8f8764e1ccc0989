/*
 * Defines the locust disaster event: its single option destroys all crops and then adds the locust
 * perk, which LocustDisasterEndEvent removes. EndDisaster takes no action.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class LocustDisasterEvent : DisasterEventDefinition
    {

        public override EventId Id => EventId.LocustDisaster;
        public override EventChainId EventChainId => EventChainId.LocustDisaster;
        
        /// <summary>
        /// This auto-property with an initializer creates its array once and returns the same array
        /// on every read.
        /// </summary>
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One};
        public override DisasterType DisasterType => DisasterType.Locust;
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Crops are destroyed at once when the option is chosen, and ending the disaster does
            // not bring them back; only the perk is removed later.
            effects.DestroyAllCrops();
            effects.AddPerk(PerkType.LocustDisaster);
        }
        
        public override void EndDisaster(IEventEffects eventEffects)
        {
        }
    }
}
