/*
 * A read-only view that conflict definitions query: the count of chosen upgrades in the green and
 * yellow spiritual trees, and faction lookup by type. Every value is fetched live from the
 * injected services.
 */
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.InnerConflict
{
    public class InnerConflictEnvironment : IInnerConflictEnvironment
    {
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;
        private readonly IFactionService _factionService;
        
        /// <summary>
        /// Recomputed on every read, so a definition sees the tree as it is at the moment it
        /// checks.
        /// </summary>
        public int GreenSpiritualUpgradeCount => _spiritualUpgradesService.GetTree(SpiritualUpgradeTreeType.Green).ChosenUpgrades.Count;
        public int YellowSpiritualUpgradeCount => _spiritualUpgradesService.GetTree(SpiritualUpgradeTreeType.Yellow).ChosenUpgrades.Count;

        public InnerConflictEnvironment(ISpiritualUpgradesService spiritualUpgradesService, IFactionService factionService)
        {
            _spiritualUpgradesService = spiritualUpgradesService;
            _factionService = factionService;
        }

        public IFaction GetFaction(FactionType factionType) => _factionService.GetFaction(factionType); 
    }
}
