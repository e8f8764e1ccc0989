/*
 * Closes the schism with a green victory, reports WinningFaction as green and offers one option
 * that carries out the outcome. That option adds the green-end perk with no faction target, gives
 * the yellow faith RunningAwayPerk and disables it, and disables its spiritual tree. It then
 * destroys every yellow medicine farm and clears Brawling.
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
    public class YgReligiousSchismGEnd : InnerConflictEventDefinition, IConflictSidedEndEvent
    {
        override public EventId Id => EventId.YgReligiousSchismGEnd;
        override public EventChainId EventChainId => EventChainId.YgReligiousSchism;

        public FactionType WinningFaction => FactionType.GreenFaith;
        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.YgReligiousSchismGreenEnd);
            effects.AddPerk(PerkType.RunningAwayPerk, FactionType.YellowFaith);
            effects.DisableFaction(FactionType.YellowFaith);
            effects.DisableSpiritualTree(SpiritualUpgradeTreeType.Yellow);
            effects.DestroyAllBuildingsOfType(BuildingType.YellowMedicineFarm);
            // Brawling is the perk that YgReligiousSchismGWinFight adds, and this ending removes
            // all of it.
            effects.RemoveAllPerks(PerkType.Brawling);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
