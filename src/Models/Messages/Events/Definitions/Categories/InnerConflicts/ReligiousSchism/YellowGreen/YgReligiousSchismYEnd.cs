/*
 * Closes the yellow-green religious schism with the yellow faith as the winner. Its single option
 * applies the yellow-end perk and gives the green faith the RunningAwayPerk. It then disables the
 * green faction and its spiritual upgrade tree, destroys every GreenMedicineFarm and removes all
 * Brawling perks.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen
{
    [System.Serializable]
    public class YgReligiousSchismYEnd : InnerConflictEventDefinition, IConflictSidedEndEvent
    {
        public override EventId Id => EventId.YgReligiousSchismYEnd;

        public override EventChainId EventChainId => EventChainId.YgReligiousSchism;

        public override InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One};
        /// <summary>
        /// Reports the winning side to callers that handle the event through
        /// IConflictSidedEndEvent.
        /// </summary>
        public FactionType WinningFaction => FactionType.YellowFaith;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.YgReligiousSchismYellowEnd);
            // This perk is applied to the green faith as a faction, not to individual agents.
            effects.AddPerk(PerkType.RunningAwayPerk, new[] {FactionType.GreenFaith});

            effects.DisableFaction(FactionType.GreenFaith);
            effects.DisableSpiritualTree(SpiritualUpgradeTreeType.Green);
            effects.DestroyAllBuildingsOfType(BuildingType.GreenMedicineFarm);
            effects.RemoveAllPerks(PerkType.Brawling);
        }
    }
}
