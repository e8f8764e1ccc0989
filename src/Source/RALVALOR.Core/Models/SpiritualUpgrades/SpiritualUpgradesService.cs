/*
 * Owns one runtime tree per configured tree type and routes progress, save and load through them.
 * Initialize builds the trees from the injected configuration and must run first, since _types is
 * empty until then. GetTree indexes the dictionary directly, while the progress methods silently
 * skip types with no tree. Save replaces the repository contents with every tree's DTO, and Load
 * restores only DTOs whose configured tree is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public class SpiritualUpgradesService : ISpiritualUpgradesService, IInitializable
    {
        /// <summary>
        /// Raised only from IncrementProgress, when NextUpgradeCanBeUnlocked turns from false to
        /// true. DecrementProgress never raises it.
        /// </summary>
        public event SpiritualUpgradeTreeCanBeUnlockedHandler OnUpgradeCanBeUnlocked;

        private readonly ISpiritualUpgradeTreeRepository _repository;
        private readonly Modifiers _modifiers;
        private readonly IDictionary<SpiritualUpgradeTreeType, SpiritualUpgradesTree> _treeConfiguration;
        private readonly IResourceAccountService _resourceAccountService;
        /// <summary>
        /// Filled in Initialize with one entry per configuration key.
        /// </summary>
        private readonly IDictionary<SpiritualUpgradeTreeType, SpiritualUpgradeTree> _types = new Dictionary<SpiritualUpgradeTreeType, SpiritualUpgradeTree>();

        [Inject]
        public SpiritualUpgradesService(ISpiritualUpgradeTreeRepository repository, Modifiers modifiers, IDictionary<SpiritualUpgradeTreeType, SpiritualUpgradesTree> treeConfiguration, IResourceAccountService resourceAccountService)
        {
            _repository = repository;
            _modifiers = modifiers;
            _treeConfiguration = treeConfiguration;
            _resourceAccountService = resourceAccountService;
        }

        public void Initialize()
        {
            foreach (var spiritualUpgradeTreeType in _treeConfiguration.Keys)
            {
                var costs = _treeConfiguration[spiritualUpgradeTreeType].Costs;
                // Cost validation runs inside GetUpgradesForCategory before the enabled check, so
                // a bad cost setup throws during Initialize even for a disabled tree.
                var basicUpgrades = GetUpgradesForCategory(SpiritualUpgradeCategory.Basic, spiritualUpgradeTreeType);
                var relicUpgrades = GetUpgradesForCategory(SpiritualUpgradeCategory.Relic, spiritualUpgradeTreeType);
                var finalUpgrade = GetFinalUpgrade(spiritualUpgradeTreeType);
                // Every tree starts with zero points, no chosen or dismissed upgrades and no
                // pending option pair. Saved state is applied later by Load. The final upgrade is
                // built even when the tree is disabled.
                _types[spiritualUpgradeTreeType] = new SpiritualUpgradeTree(
                    spiritualUpgradeTreeType,
                    costs,
                    spiritualPointsCurrent: 0,
                    basicUpgrades,
                    relicUpgrades,
                    finalUpgrade,
                    new List<ISpiritualUpgrade>(),
                    new List<SpiritualUpgradeType>(),
                    Optional.Empty<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>>(),
                    _resourceAccountService.Center,
                    _modifiers.SpiritualUpgrades.GetTreeModifiers(spiritualUpgradeTreeType)
                );
            }
        }

        private IList<ISpiritualUpgrade> GetUpgradesForCategory(SpiritualUpgradeCategory category, SpiritualUpgradeTreeType treeType)
        {
            var upgradeTreeDefinition = _treeConfiguration[treeType];

            var costs = upgradeTreeDefinition.Costs;
            if (!costs.VerifyCostSetup(out var errorMessage))
            {
                throw new Exception($"{treeType} has invalid cost configuration: {errorMessage}");
            }

            if (!upgradeTreeDefinition.Enabled)
            {
                // Disabled trees get empty upgrade lists and skip the count check below.
                return new List<ISpiritualUpgrade>();
            }

            var upgradeDefinitions = category switch
            {
                SpiritualUpgradeCategory.Basic => upgradeTreeDefinition.BasicUpgrades,
                SpiritualUpgradeCategory.Relic => upgradeTreeDefinition.RelicUpgrades,
                _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
            };
            var expectedUpgradesOfCategory = costs.ExpectedUpgradesOfCategory(category);
            // Each category needs at least twice the count the cost setup expects. For example,
            // expecting 3 basic upgrades requires 6 or more basic definitions, or Initialize
            // throws.
            if (upgradeDefinitions.Count < expectedUpgradesOfCategory * 2)
            {
                throw new Exception($"Tree {treeType} is expecting at least {expectedUpgradesOfCategory * 2} upgrades for category {category}, but only {upgradeDefinitions.Count} is enabled!");
            }

            // Each definition is wrapped in a SpiritualUpgrade that shares the same Modifiers
            // instance.
            return upgradeDefinitions
                .Select(definition => new SpiritualUpgrade(definition, _modifiers))
                .Cast<ISpiritualUpgrade>()
                .ToList();
        }

        private ISpiritualUpgrade GetFinalUpgrade(SpiritualUpgradeTreeType treeType)
        {
            return new SpiritualUpgrade(
                _treeConfiguration[treeType].FinalUpgrade,
                _modifiers
            );
        }

        public void Save()
        {
            // The repository is cleared first, so it ends up holding exactly the current trees and
            // no leftover DTOs.
            _repository.RemoveAll();
            _types.Values.ForEach(tree => { _repository.Save(tree.ToDto()); });
        }

        public void Load()
        {
            // DTOs of disabled trees are skipped, so those trees keep the empty state from
            // Initialize.
            _repository
                .FindAll()
                .Where(dto => _treeConfiguration[dto.Id].Enabled)
                .ForEach(dto => { _types[dto.Id].Initialize(dto); });
        }

        public ISpiritualUpgradeTree GetTree(SpiritualUpgradeTreeType treeType)
        {
            return _types[treeType];
        }

        /// <summary>
        /// Uses each tree's own current Enabled flag, not the configuration.
        /// </summary>
        public IEnumerable<SpiritualUpgradeTreeType> EnabledTreeTypes => _types
            .Where(kvp => kvp.Value.Enabled)
            .Select(kvp => kvp.Key);

        public void IncrementProgress(SpiritualUpgradeTreeType treeType, float amount)
        {
            if (_types.TryGetValue(treeType, out var tree))
            {
                // The prior state is captured so the event fires only on the transition. For
                // example, amount 2 with a multiplier of 1.5 adds 3 to the tree.
                var before = tree.NextUpgradeCanBeUnlocked;
                tree.IncrementProgress(amount * _modifiers.SpiritualUpgrades.IncrementProgressMultiplier);

                if (!before && tree.NextUpgradeCanBeUnlocked)
                {
                    OnUpgradeCanBeUnlocked?.Invoke(treeType);
                }
            }
        }

        public void DecrementProgress(SpiritualUpgradeTreeType treeType, float amount)
        {
            if (_types.TryGetValue(treeType, out var tree))
            {
                // Unlike IncrementProgress, the amount is not scaled by the progress multiplier
                // and no event is raised.
                tree.DecrementProgress(amount);
            }
        }
    }
}
