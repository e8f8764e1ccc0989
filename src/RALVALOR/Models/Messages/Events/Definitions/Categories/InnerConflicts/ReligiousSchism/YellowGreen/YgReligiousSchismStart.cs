/*
 * Opens the yellow/green religious schism; its only option adds the YgReligiousSchism perk with no
 * faction target. That perk stays until YgReligiousSchismGWinFight removes every instance of it,
 * so the two events share one perk type.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen
{
    [System.Serializable]
    public class YgReligiousSchismStart : InnerConflictEventDefinition, IConflictStartEvent
    {
        override public EventId Id => EventId.YgReligiousSchismStart;
        override public EventChainId EventChainId => EventChainId.YgReligiousSchism;

        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // No faction argument is passed, in contrast to the faction-targeted perks in the
            // scoring events of this schism.
            effects.AddPerk(PerkType.YgReligiousSchism);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
