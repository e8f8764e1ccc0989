/*
 * Defines the result of the green faith winning a fight in the yellow/green schism. Its one option
 * adds Brawling with no target faction and removes every YgReligiousSchism perk, which is the perk
 * YgReligiousSchismStart adds. YgReligiousSchismGEnd later clears the Brawling added here.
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
    public class YgReligiousSchismGWinFight : InnerConflictEventDefinition, IConflictFightEvent
    {
        override public EventId Id => EventId.YgReligiousSchismGWinFight;
        override public EventChainId EventChainId => EventChainId.YgReligiousSchism;

        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public FactionType WinningFaction => FactionType.GreenFaith;

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.Brawling);
            // Removes every instance of the schism's standing perk, so only Brawling is left from
            // this outcome.
            effects.RemoveAllPerks(PerkType.YgReligiousSchism);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
