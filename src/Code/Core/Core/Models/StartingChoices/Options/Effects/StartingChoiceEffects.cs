/*
 * Carries out the changes requested by starting choice effect results. Members, resources and
 * center tile spawning are changed by editing the shared MapConfiguration and
 * MapGeneratorParameter objects. Perks, building upgrades, spiritual upgrades and tile reveals go
 * through the injected services. Random picks use the TakeRandom helpers, and the upgrade methods
 * throw when the configured count exceeds what is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects
{
    public class StartingChoiceEffects: IStartingChoiceEffects
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(StartingChoiceEffects));

        /// <summary>
        /// Both configuration objects are changed in place, and every effect that edits them is
        /// marked Instant by its result class.
        /// </summary>
        private readonly MapGeneratorParameter _mapGeneratorParameter;
        private readonly MapConfiguration _mapConfiguration;
        private readonly ITileService _tileService;
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IPerkService _perkService;
        private readonly IBuildingUpgradeService _buildingUpgradeService;
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;

        public StartingChoiceEffects(MapGeneratorParameter mapGeneratorParameter, MapConfiguration mapConfiguration, ITileService tileService, ITileExplorationService tileExplorationService, IPerkService perkService, IBuildingUpgradeService buildingUpgradeService, ISpiritualUpgradesService spiritualUpgradesService)
        {
            _mapGeneratorParameter = mapGeneratorParameter;
            _mapConfiguration = mapConfiguration;
            _tileService = tileService;
            _tileExplorationService = tileExplorationService;
            _perkService = perkService;
            _buildingUpgradeService = buildingUpgradeService;
            _spiritualUpgradesService = spiritualUpgradesService;
        }

        public void AddStartingMembers(int count)
        {
            _mapConfiguration.NumberOfAgents += count;
        }

        public void RemoveStartingMembers(int count)
        {
            _mapConfiguration.NumberOfAgents -= count;
            // Clamps to 1 rather than 0: with 3 agents, removing 5 gives -2, which is reset to 1
            // and logged as a warning.
            if (_mapConfiguration.NumberOfAgents <= 0)
            {
                _mapConfiguration.NumberOfAgents = 1;
                Logger.LogWarning($"Tried to remove {count} starting members, but the number of starting members cannot be less than 1.");
            }
        }

        public void AddStartingResources(IDictionary<ResourceType, int> amount)
        {
            foreach ((ResourceType resourceType, int resourceAmount) in amount)
            {
                // Amount returns a float, and the int cast truncates it before the addition, so a
                // stored 2.7 plus 3 is set as 5.
                float existingAmount = _mapConfiguration.ResourcesToStartWith.Amount(resourceType);
                _mapConfiguration.ResourcesToStartWith.Set(resourceType, (int)existingAmount + resourceAmount);
            }
        }

        public void RemoveStartingResources(IDictionary<ResourceType, int> amount)
        {
            foreach ((ResourceType resourceType, int resourceAmount) in amount)
            {
                // Uses the same truncation as AddStartingResources, and the difference is written
                // back as is.
                float existingAmount = _mapConfiguration.ResourcesToStartWith.Amount(resourceType);
                _mapConfiguration.ResourcesToStartWith.Set(resourceType, (int)existingAmount - resourceAmount);
            }
        }

        public void AddPerk(PerkType perkType)
        {
            _perkService.Add(perkType);
        }

        public void GainRandomBuildingUpgrade(TierId tierId, int upgradeCount)
        {
            // Only upgrades of the requested tier that are still locked are candidates, so
            // upgrades unlocked earlier shrink the pool.
            List<IBuildingUpgrade> lockedUpgradesInTier = _buildingUpgradeService.Upgrades
                .Where(upgrade => upgrade.Definition.Tier == tierId)
                .Where(upgrade => upgrade.IsUnlocked == false)
                .ToList();

            // Fails the whole effect with an exception instead of unlocking fewer upgrades than
            // configured.
            if (lockedUpgradesInTier.Count < upgradeCount)
            {
                throw new Exception($"Starting choice is configured to unlock {upgradeCount} upgrades from {tierId}, but only {lockedUpgradesInTier.Count} is available.");
            }

            lockedUpgradesInTier
                .TakeRandom(upgradeCount)
                .ForEach(upgrade => upgrade.Unlock(true));
        }

        public void GainRandomBasicSpiritualUpgrade(int upgradeCount)
        {
            // One tree is chosen at random among the tree types whose IsEnabled check passes, and
            // all requested upgrades come from that single tree.
            ISpiritualUpgradeTree tree = Enums.GetValues<SpiritualUpgradeTreeType>()
                .Where(treeType => treeType.IsEnabled())
                .Select(enabledTreeType => _spiritualUpgradesService.GetTree(enabledTreeType))
                .TakeRandomOne();

            List<SpiritualUpgradeType> basicUpgrades = tree
                .BasicUpgrades
                .ToList();

            // The check applies to the chosen tree only: asking for 3 throws if the picked tree
            // has 2 basic upgrades, even when another enabled tree has more.
            if (upgradeCount > basicUpgrades.Count)
            {
                throw new Exception($"Starting choice is configured to unlock {upgradeCount} upgrades, but only {tree.BasicUpgrades.Count()} basic upgrades is available for tree {tree.TreeType}.");
            }

            basicUpgrades
                .TakeRandom(upgradeCount)
                .ForEach(upgrade => tree.ForceUnlock(upgrade));
        }

        public void DisableTileSpawningInCenter(TileType tileType)
        {
            _mapGeneratorParameter.CenterQuadrantResources.RemoveAll(tileType);
        }

        public void RevealTilesForTileInCenter(TileType tileType)
        {
            // Needs the generated tiles. It queries the center quadrant's tiles, keeps those of
            // the requested type and explores each position; if no tile matches, nothing happens.
            _tileService
                .GetForQuadrant(QuadrantId.Center)
                .Where(tile => tile.Type == tileType)
                .Select(tile => tile.Position)
                .ForEach(position => _tileExplorationService.Explore(position, false));
        }
    }
}
