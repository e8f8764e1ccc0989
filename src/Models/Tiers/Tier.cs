/*
 * Models one unlockable tier: it tracks whether the tier is unlocked, works out whether it could
 * be unlocked now, and gives its unlock cost scaled by the building upgrade cost multiplier. The
 * extension methods turn the tier's two events into observables that emit the tier at once and
 * again on each event. CanBeUnlocked only updates while the subscription from
 * InitializeDependencies is alive, and it stays false until every input stream has emitted.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UniRx;

namespace RALVALOR.Core.Models.Tiers
{
    public static class TierExtensions
    {
        public static IObservable<ITier> OnChangedAsObservable(this ITier tier)
        {
            // StartWith gives each new subscriber the current tier at once, not only after the
            // next change.
            return Observable.FromEvent<TierChangedHandler, ITier>(h => () => h(tier), h => tier.OnChanged += h,
                h => tier.OnChanged -= h).StartWith(tier);
        }

        public static IObservable<ITier> OnUnlockedAsObservable(this ITier tier)
        {
            return Observable.FromEvent<TierUnlockedHandler, ITier>(h => () => h(tier), h => tier.OnUnlocked += h,
                h => tier.OnUnlocked -= h).StartWith(tier);
        }
    }

    public class Tier : ITier
    {
        private readonly ITierDefinition _tierDefinition;
        private readonly Modifiers _modifiers;

        public event TierChangedHandler OnChanged;
        public event TierUnlockedHandler OnUnlocked;

        public Tier(ITierDefinition tierDefinition, bool isUnlocked, Modifiers modifiers)
        {
            _tierDefinition = tierDefinition;
            _modifiers = modifiers;
            IsUnlocked = isUnlocked;
        }

        public void Unlock()
        {
            IsUnlocked = true;
            // OnUnlocked is raised before OnChanged.
            OnUnlocked?.Invoke();
            OnChanged?.Invoke();
        }

        public TierId Id => _tierDefinition.Tier;

        public bool IsUnlocked { get; private set; }
        public bool CanBeUnlocked { get; private set; }

        /// <summary>
        /// The cost is recalculated on every read, so it follows the current multiplier.
        /// </summary>
        public IResources CostsToUnlock =>
            _tierDefinition.Costs.Multiply(_modifiers.BuildingUpgrades.UpgradeCostsMultiplier);

        /// <summary>
        /// The caller owns the returned subscription and must dispose it to stop the recalculation.
        /// </summary>
        [MustUseReturnValue]
        public IDisposable InitializeDependencies(IObservable<ISet<TierId>> unlockedTiersChanged,
            IObservable<IResourceStorage> resourcesChanged)
        {
            // This is the baseline for spotting cost changes between emissions; it is updated on
            // each emission.
            var previousCosts = CostsToUnlock;

            var upgradeCostsMultiplierChanged =
                _modifiers.BuildingUpgrades.UpgradeCostsMultiplierModifications.OnChangedAsObservable();
            // CombineLatest emits only after all three streams have emitted once, then again on
            // any change.
            return Observable.CombineLatest(unlockedTiersChanged, resourcesChanged, upgradeCostsMultiplierChanged,
                    Tuple.Create)
                .Subscribe(t =>
                {
                    var costs = CostsToUnlock;
                    var (unlockedTierIds, resourceStorage, _) = t;
                    // Tier1 needs no predecessor. Any other tier needs the id one lower to be
                    // unlocked, so a tier with value 3 checks value 2.
                    var canUnlockTier = _tierDefinition.Tier == TierId.Tier1 ||
                                        unlockedTierIds.Contains((TierId)((int)_tierDefinition.Tier - 1));
                    var hasEnoughResources = resourceStorage.CanRemove(costs);
                    var canBeUnlocked = canUnlockTier && hasEnoughResources;
                    var costsChanged = !previousCosts.Equals(costs);
                    previousCosts = costs;
                    // OnChanged also fires when only the cost changes, so listeners showing the
                    // cost can refresh.
                    if (CanBeUnlocked != canBeUnlocked || costsChanged)
                    {
                        CanBeUnlocked = canBeUnlocked;
                        OnChanged?.Invoke();
                    }
                });
        }

        public TierDto ToDto()
        {
            // Only the id and the unlocked flag are stored; CanBeUnlocked is recalculated after
            // load.
            return new TierDto(_tierDefinition.Tier, IsUnlocked);
        }
    }
}
