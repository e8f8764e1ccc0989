/*
 * Models one upgrade node: it counts its unlocks, applies its definition to the shared Modifiers
 * on each unlock, and derives its current costs from those modifiers. InitializeDependencies must
 * run before Costs, UnlockedCategoryCount or UnlockedTierCount are read, because they invoke the
 * two count functions it stores. After that, each combined emission of unlocked nodes, unlocked
 * tiers, resource storage and cost-multiplier changes recomputes the fulfilment flags and raises
 * OnChanged when a flag that matters or the cost changed. Unlock and RestoreUnlock raise OnChanged
 * before OnUnlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UniRx;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public class BuildingUpgrade : IBuildingUpgrade, IModifiable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(BuildingUpgrade));

        private readonly Modifiers _modifiers;

        /// <summary>
        /// Null until InitializeDependencies assigns them, so reading Costs earlier fails on the
        /// Invoke call.
        /// </summary>
        private Func<int> _fullyUpgradedCategoriesCountFunc;
        private Func<int> _fullyUpgradedTiersCountFunc;

        public BuildingUpgrade(IBuildingUpgradeDefinition definition, Modifiers modifiers)
        {
            _modifiers = modifiers;

            Definition = definition;
        }

        public event BuildingUpgradeChangedHandler OnChanged;
        public event BuildingUpgradeUnlockedHandler OnUnlocked;

        public IBuildingUpgradeDefinition Definition { get; }

        public IDisposable InitializeDependencies(
            IObservable<ISet<BuildingUpgradeType>> unlockedNodes, IObservable<ISet<TierId>> unlockedTiers,
            IObservable<IResourceStorage> resourcesChanged,
            Func<int> fullyUpgradedCategoriesCountFunc, Func<int> fullyUpgradedTiersCountFunc)
        {
            _fullyUpgradedCategoriesCountFunc = fullyUpgradedCategoriesCountFunc;
            _fullyUpgradedTiersCountFunc = fullyUpgradedTiersCountFunc;

            // Baseline for cost comparison; the subscription closure overwrites it on each
            // emission, so it always holds the costs seen last.
            var previousCosts = Costs;
            // CombineLatest emits only once every source has produced a value, so the flags stay
            // false until tiers, resources, node set and modifications have all reported.
            return unlockedNodes.CombineLatest(
                    unlockedTiers, resourcesChanged,
                    _modifiers.BuildingUpgrades.UpgradeCostsMultiplierModifications.OnChangedAsObservable(),
                    Tuple.Create)
                .Subscribe(tuple =>
                {
                    var costs = Costs;
                    // The modifications element only triggers re-evaluation; its value is unused
                    // because Costs reads the modifiers directly.
                    var (nodes, tiers, account, _) = tuple;

                    var tierFulfilled = tiers.Contains(Definition.Tier);
                    var resourcesFulfilled = account.CanRemove(costs);
                    // Prerequisites are alternatives: any single listed node being unlocked
                    // suffices, and an empty list counts as fulfilled.
                    var requiresFulfilled = Definition.Requires.Count == 0 ||
                                            Definition.Requires.Any(type => nodes.Contains(type));

                    // With TimesUnlockable 3 and TimesUnlocked 3 this is false, which blocks
                    // further unlocks.
                    var timesUnlockedLowerThanTimesUnlockable = TimesUnlocked < Definition.TimesUnlockable;

                    var canBeUnlocked = tierFulfilled && resourcesFulfilled && requiresFulfilled &&
                                        timesUnlockedLowerThanTimesUnlockable;

                    // Compares against the stored properties before they are overwritten below; a
                    // change in TierFulfilled alone does not raise OnChanged.
                    var hasChanged = (canBeUnlocked != CanBeUnlocked || requiresFulfilled != RequiresFulfilled) ||
                                     !previousCosts.Equals(costs);
                    previousCosts = costs;

                    TierFulfilled = tierFulfilled;
                    CanBeUnlocked = canBeUnlocked;
                    RequiresFulfilled = requiresFulfilled;

                    if (hasChanged)
                        OnChanged?.Invoke();
                });
        }

        /// <summary>
        /// Checks only the cached flag from the latest emission rather than re-evaluating; passing
        /// true skips every condition, including the unlock cap.
        /// </summary>
        public void Unlock(bool skipCanBeUnlockedCheck = false)
        {
            if (!skipCanBeUnlockedCheck && !CanBeUnlocked)
                throw new InvalidOperationException($"{Definition.Type} can not be unlocked");

            Logger.LogInfo($"Unlocked building upgrade {Definition.Type}");

            // The modification is applied before the count rises, so OnChanged handlers see both
            // updated.
            ApplyModification();
            TimesUnlocked++;

            OnChanged?.Invoke();
            OnUnlocked?.Invoke();
        }

        public void ApplyModification()
        {
            Definition.Apply(_modifiers);
        }

        /// <summary>
        /// Replays saved unlocks without any condition checks; each repetition applies the
        /// definition again, so modifications stack once per unlock, while the events fire once for
        /// the whole batch.
        /// </summary>
        public void RestoreUnlock(int numberOfUnlocks)
        {
            // Zero saved unlocks leaves the node untouched and raises no events.
            if (numberOfUnlocks == 0)
                return;

            numberOfUnlocks.TimesDo(() =>
            {
                Definition.Apply(_modifiers);
                TimesUnlocked++;
            });

            OnChanged?.Invoke();
            OnUnlocked?.Invoke();
        }

        public int TimesUnlocked { get; private set; }

        public bool IsUnlocked => TimesUnlocked > 0;
        /// <summary>
        /// Equality, so this is true only when the count matches TimesUnlockable exactly.
        /// </summary>
        public bool IsFullyUnlocked => TimesUnlocked == Definition.TimesUnlockable;

        public bool RequiresFulfilled { get; private set; }
        public bool TierFulfilled { get; private set; }
        public bool CanBeUnlocked { get; private set; }

        /// <summary>
        /// Category and tier terms add to the base multiplier; e.g. base 1.0, 0.1 per category with
        /// 2 categories, 0.05 per tier with 1 tier gives 1.25, after which research points and
        /// copper are scaled again by their own multipliers.
        /// </summary>
        public IResources Costs
        {
            get
            {
                var multiplier = _modifiers.BuildingUpgrades.UpgradeCostsMultiplier;
                multiplier += _modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedCategory *
                              _fullyUpgradedCategoriesCountFunc.Invoke();
                multiplier += _modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedTier *
                              _fullyUpgradedTiersCountFunc.Invoke();

                return Definition.Costs
                    .Multiply(multiplier)
                    .MultiplyResource(ResourceType.ResearchPoints,
                        _modifiers.BuildingUpgrades.ResearchPointsCostsMultiplier)
                    .MultiplyResource(ResourceType.Copper, _modifiers.BuildingUpgrades.CopperCostsMultiplier);
            }
        }

        /// <summary>
        /// Expose the modification lists behind each multiplier that Costs combines.
        /// </summary>
        public IEnumerable<Modification> CostsModifications =>
            _modifiers.BuildingUpgrades.UpgradeCostsMultiplierModifications.FindAll(true);

        public IEnumerable<Modification> CopperCostModifications =>
            _modifiers.BuildingUpgrades.CopperCostsMultiplierModifications.FindAll(true);

        public IEnumerable<Modification> ResearchPointsCostModifications =>
            _modifiers.BuildingUpgrades.ResearchPointsCostsMultiplierModifications.FindAll(true);

        public IEnumerable<Modification> UpgradeCostsPerUnlockedCategoryModifications =>
            _modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedCategoryModifications.FindAll(true);

        public IEnumerable<Modification> UpgradeCostsPerUnlockedTierModifications =>
            _modifiers.BuildingUpgrades.UpgradeCostsMultiplierPerUnlockedTierModifications.FindAll(true);

        public int UnlockedCategoryCount => _fullyUpgradedCategoriesCountFunc.Invoke();
        public int UnlockedTierCount => _fullyUpgradedTiersCountFunc.Invoke();
        /// <summary>
        /// Built from the current modifiers on every access.
        /// </summary>
        public IEnumerable<IModifications> Modifications => Definition.GetModifications(_modifiers);
    }
}
