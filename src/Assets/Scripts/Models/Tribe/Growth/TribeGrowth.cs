/*
 * Tracks a tribe's growth as a charging value that is fed 100 minus the current discontent and
 * advances only while agent count is below capacity. InitializeDependencies must run before Tick
 * or any fire-radius read, because it sets up the fire radius delegate. It also subscribes to
 * capacity, count, the modifier collections and the fire's radius, caching the fire-based growth
 * offset and raising OnChange on each update. Tick computes the per-tick discontent change,
 * advances the charging value and raises OnChange. ToDto exports only the current value.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.TribeGrowth;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Time;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    public class TribeGrowth : ITribeGrowth
    {
        private readonly Func<float> _discontentFunc;
        private readonly TribeGrowthBalancing _balancing;
        private readonly TribeGrowthModifiers _modifiers;

        [NotNull] private float _growthOffsetPerFireRadiusAboveOne;
        /// <summary>
        /// Stays null until InitializeDependencies assigns it, so invoking it earlier throws a
        /// NullReferenceException.
        /// </summary>
        [CanBeNull] private Func<int> _theFireEffectRadiusFunc;

        public TribeGrowth(Func<float> discontentFunc, TribeGrowthBalancing balancing, TribeGrowthModifiers modifiers)
        {
            _discontentFunc = discontentFunc;
            _balancing = balancing;
            _modifiers = modifiers;

            // The lambdas re-read fields and properties on every call, so later changes to
            // capacity, count or offsets take effect without rebuilding the charging value.
            Value = new ChangingValue.ChargingValue(
                () => 100f - _discontentFunc(),
                1,
                0,
                100,
                _balancing.Threshold,
                () => PerTickGrowthBaseValue,
                () => PerTickGrowthOffset,
                () => 0f,
                () => 1f,
                () => 1f,
                () => ShouldCharge
            );
        }

        public IChargingValue Value { get; }
        public event TribeGrowthChangedHandler OnChange;
        public int AgentCount { get; private set; }
        public int AgentCapacity { get; private set; }
        public float PerTickDiscontentChange { get; private set; }

        public IEnumerable<Modification> GrowthModifications => _modifiers.GrowthModifications.FindAll();

        public IEnumerable<Modification> UnlimitedCapacityModifications =>
            _modifiers.UnlimitedTribeCapacityModifications.FindAll();

        public IEnumerable<Modification> GrowthOffsetPerFireRadiusAboveOneModifications =>
            _modifiers.GrowthOffsetPerFireRadiusAboveOneModifications.FindAll();

        /// <summary>
        /// Subtracts one and floors at zero; for example, radius 3 gives 2, while radius 1 or 0
        /// gives 0.
        /// </summary>
        public int TheFireRadiusAboveOneEffectiveRadius => Mathf.Max(_theFireEffectRadiusFunc() - 1, 0);

        private bool ShouldCharge => AgentCount < AgentCapacity;

        /// <summary>
        /// Converts hourly amounts to per-tick ones; for example, a fire offset of 2 plus a
        /// modifier offset of 1 at 60 ticks per hour gives 0.05 per tick.
        /// </summary>
        private float PerTickGrowthOffset => (_growthOffsetPerFireRadiusAboveOne + _modifiers.GrowthOffset) / Time.Tick.TicksPerHour;
        private float PerTickGrowthBaseValue => _balancing.HourlyGrowthBaseValue / Time.Tick.TicksPerHour;

        public IDisposable InitializeDependencies(
            IObservable<int> agentCount,
            IObservable<int> agentCapacity,
            ILightEmitting theFire
        )
        {
            var disposable = new CompositeDisposable();

            agentCapacity.Subscribe(value =>
            {
                AgentCapacity = value;
                OnChange?.Invoke();
            }).AddTo(disposable);

            agentCount.Subscribe(value =>
            {
                AgentCount = value;
                OnChange?.Invoke();
            }).AddTo(disposable);

            _modifiers.GrowthModifications
                .OnChangedAsObservable()
                .Subscribe(_ => OnChange?.Invoke())
                .AddTo(disposable);

            _modifiers.UnlimitedTribeCapacityModifications
                .OnChangedAsObservable()
                .Subscribe(_ => OnChange?.Invoke())
                .AddTo(disposable);

            _theFireEffectRadiusFunc = () => theFire.EffectiveRadius;
            // Computes the offset once right away, so it is correct before the first modifier or
            // radius change arrives.
            UpdateFireBasedGrowthOffset();

            Observable.Merge(
                _modifiers.GrowthOffsetPerFireRadiusAboveOneModifications.OnChangedAsObservable(),
                theFire.OnEffectiveRadiusChangedAsObservable().DistinctUntilChanged().AsUnitObservable()
            ).Subscribe(_ =>
            {
                UpdateFireBasedGrowthOffset();
                OnChange?.Invoke();
            }).AddTo(disposable);

            // Disposing this ends all the subscriptions above, but the fire radius delegate stays
            // assigned.
            return disposable;
        }

        private void UpdateFireBasedGrowthOffset()
        {
            _growthOffsetPerFireRadiusAboveOne =
                _modifiers.GrowthOffsetPerFireRadiusAboveOne * TheFireRadiusAboveOneEffectiveRadius;
        }

        public void Tick(Tick tick)
        {
            // The result is positive when discontent is below the threshold. For example, a
            // threshold of 50, discontent of 30 and a base of 0.1 per tick give 2.
            PerTickDiscontentChange = (_balancing.Threshold - _discontentFunc()) * PerTickGrowthBaseValue;

            Value.Tick(tick);
            OnChange?.Invoke();
        }

        public TribeGrowthDto ToDto()
        {
            // Count, capacity and offsets are not saved, because they return through
            // InitializeDependencies.
            return new TribeGrowthDto(Value.Value);
        }
    }
}
