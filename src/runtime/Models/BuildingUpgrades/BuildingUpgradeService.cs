/*
 * Owns one BuildingUpgrade per definition, keyed by type, and wires them together on Initialize:
 * prerequisites are validated, then each node's dependency subscription is set up, then any node's
 * OnUnlocked is forwarded as OnUpgradeUnlocked. The unlocked-types stream is built from every
 * node's OnChanged, so an unlock in one node makes all nodes re-evaluate. Save replaces the
 * repository contents with one DTO per node; Load replays stored unlock counts for types still
 * configured. Subscriptions are bound to the scene through AddToScene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public class BuildingUpgradeService : IBuildingUpgradeService, IPersistenceService, IInitializable
    {
        private readonly Logger _logger = LoggerFactory.GetLogger(typeof(BuildingUpgradeService));

        private readonly ITierService _tierService;
        private readonly IResourceStorage _centerAccount;
        private readonly IBuildingUpgradeRepository _repository;

        private readonly IDictionary<BuildingUpgradeType, BuildingUpgrade> _nodes;

        public event BuildingUpgradeUnlockedHandler OnUpgradeUnlocked;

        public IList<IBuildingUpgrade> Upgrades { get; }

        [Inject]
        public BuildingUpgradeService(
            ITierService tierService, IResourceAccountService resourceAccountService,
            Modifiers modifiers, IList<IBuildingUpgradeDefinition> definitions, IBuildingUpgradeRepository repository)
        {
            _tierService = tierService;
            _centerAccount = resourceAccountService.Center;

            _repository = repository;

            // ToDictionary throws if two definitions share a Type, so each type maps to exactly
            // one node.
            _nodes = definitions
                .Select(definition => new BuildingUpgrade(definition, modifiers))
                .ToDictionary(node => node.Definition.Type);
            // Same instances as _nodes, exposed through the interface.
            Upgrades = _nodes.Values.Cast<IBuildingUpgrade>().ToList();
        }

        public void Initialize()
        {
            // Runs before wiring, so a misconfigured prerequisite fails at startup instead of
            // leaving a node permanently locked.
            ValidateUpgrades();
            InitializeNodeDependencies();
            InitializeOnUnlockedEventTrigger();
        }

        private void ValidateUpgrades()
        {
            foreach (var node in Upgrades)
            {
                var definition = node.Definition;
                var type = definition.Type;

                if (definition.Requires.Contains(type))
                    throw new ArgumentException($"{nameof(BuildingUpgrade)} {type} must not require itself");

                foreach (var require in definition.Requires)
                {
                    // A prerequisite must name a configured type; otherwise its node could never
                    // be unlocked.
                    if (!_nodes.ContainsKey(require))
                        throw new ArgumentException(
                            $"{nameof(BuildingUpgrade)} {type} requires {require}, which is not configured or disabled");
                }
            }
        }

        public void Save()
        {
            // Clearing first keeps entries for types no longer present from surviving the save.
            _repository.RemoveAll();
            Upgrades.Select(node => node.ToDto()).ForEach(dto => { _repository.Save(dto); });
        }

        public void Load()
        {
            foreach (var dto in _repository.FindAll())
            {
                // Saved entries whose type is no longer configured are skipped.
                if (_nodes.TryGetValue(dto.Id, out var node))
                    node.RestoreUnlock(dto.NumberOfUnlocks);
            }
        }

        private void InitializeNodeDependencies()
        {
            // The combined stream only emits after every node has produced a value, so StartWith
            // supplies an empty set and lets nodes evaluate at once with no prerequisite
            // fulfilled.
            var nodesChanged = Upgrades
                .Select(node => node.OnChangedAsObservable())
                .CombineLatest()
                .Select(nodes => new HashSet<BuildingUpgradeType>(nodes
                    .Where(node => node.IsUnlocked)
                    .Select(node => node.Definition.Type)))
                .DistinctUntilChanged()
                .StartWith(new HashSet<BuildingUpgradeType>());

            var tierUnlocked = _tierService.OnTierUnlockedAsObservable();
            var resourcesChanged = _centerAccount.OnChangedAsObservable();

            foreach (var node in _nodes.Values)
            {
                // Every node shares the same three streams and the same counting functions, so
                // costs reflect global progress.
                node.InitializeDependencies(nodesChanged, tierUnlocked, resourcesChanged,
                    GetFullyUnlockedCategoryCount,
                    GetFullyUnlockedTierCount).AddToScene();
            }
        }

        private void InitializeOnUnlockedEventTrigger()
        {
            Upgrades.Select(upgrade => upgrade.OnUnlockedAsObservable())
                .Merge()
                .Subscribe(_ => OnUpgradeUnlocked?.Invoke())
                .AddToScene();
        }

        /// <summary>
        /// A category counts only when all its upgrades are fully unlocked; with three upgrades of
        /// which two are full, it is not counted.
        /// </summary>
        private int GetFullyUnlockedCategoryCount() =>
            _nodes.Values.GroupBy(upgrade => upgrade.Definition.Category)
                .Count(grouping => grouping.All(upgrade => upgrade.IsFullyUnlocked));

        /// <summary>
        /// Same rule grouped by tier, feeding the per-tier cost multiplier.
        /// </summary>
        private int GetFullyUnlockedTierCount() =>
            _nodes.Values.GroupBy(upgrade => upgrade.Definition.Tier)
                .Count(grouping => grouping.All(upgrade => upgrade.IsFullyUnlocked));
    }
}
