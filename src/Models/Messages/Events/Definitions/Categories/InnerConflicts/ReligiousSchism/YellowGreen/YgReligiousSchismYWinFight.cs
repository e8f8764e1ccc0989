/*
 * Defines the outcome event of the yellow-green religious schism in which the yellow faith wins
 * the fight, reported through WinningFaction. Its single option adds the brawling perk and removes
 * every perk of the schism type.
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
    public class YgReligiousSchismYWinFight : InnerConflictEventDefinition, IConflictFightEvent
    {
        public override EventId Id => EventId.YgReligiousSchismYWinFight;

        public override EventChainId EventChainId => EventChainId.YgReligiousSchism;

        public override InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One};
        public FactionType WinningFaction => FactionType.YellowFaith;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.Brawling);
            // Only YgReligiousSchism perks are removed here, so the Brawling perk added just
            // before it stays.
            effects.RemoveAllPerks(PerkType.YgReligiousSchism);
        }
    }
}
