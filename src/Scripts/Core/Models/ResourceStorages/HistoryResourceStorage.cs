/*
 * Wraps another resource storage and records, per resource type, the tick and amount of each
 * production, so that the output over the last day can be reported. Nearly every storage operation
 * is passed straight to the wrapped storage. Only Produce both records history and adds; the Add
 * overloads add without recording anything. Tick drives the upkeep: it raises a production-stats
 * event on hourly ticks and prunes old entries on daily rounds. InitializeHistory restores saved
 * entries, and ToDto hands the history map on for saving.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public class HistoryResourceStorage : IHistoryResourceStorage
    {
        /// <summary>
        /// Handlers are attached to the wrapped storage's own event, so they hear about every
        /// change to it, including changes that Produce and the Add overloads push through.
        /// </summary>
        public event ResourceChangedHandler OnChanged
        {
            add => _underlyingResourceStorage.OnChanged += value;
            remove => _underlyingResourceStorage.OnChanged -= value;
        }

        public event ProductionStatsChangeHandler? OnProductionStatsChanged;

        /// <summary>
        /// Returns the current tick and is called anew each time, so recorded ticks, the daily
        /// window and pruning all follow the live clock rather than a value captured at
        /// construction.
        /// </summary>
        private readonly Func<int> _tickFunc;
        private readonly IResourceStorage _underlyingResourceStorage;

        /// <summary>
        /// Per resource type, the (tick, amount) pairs in the order Produce appended them. A type
        /// that was never produced or restored has no key at all.
        /// </summary>
        private Dictionary<ResourceType, List<Tuple<int, float>>> _history =
            new Dictionary<ResourceType, List<Tuple<int, float>>>();

        public HistoryResourceStorage(IResourceStorage resourceStorage, Func<int> tickFunc)
        {
            _underlyingResourceStorage = resourceStorage;
            _tickFunc = tickFunc;
        }

        public void Add(ResourceType type, float amount)
        {
            _underlyingResourceStorage.Add(type, amount);
        }

        public float AddAsMuchAsPossible(ResourceType type, float amount)
        {
            return _underlyingResourceStorage.AddAsMuchAsPossible(type, amount);
        }

        public void Add(IResources resources)
        {
            _underlyingResourceStorage.Add(resources);
        }

        /// <summary>
        /// Records the production under the current tick before adding the amount to the wrapped
        /// storage. This record is the only thing DailyProduction reads, so plain Add calls never
        /// count as production.
        /// </summary>
        public void Produce(ResourceType type, float amount)
        {
            if (!_history.ContainsKey(type))
            {
                _history.Add(type, new List<Tuple<int, float>>());
            }

            _history[type].Add(new Tuple<int, float>(_tickFunc(), amount));
            _underlyingResourceStorage.Add(type, amount);
        }

        /// <summary>
        /// Sums the amounts recorded at or after the current tick minus TicksPerDay, including the
        /// boundary tick. For example, if TicksPerDay were 100 and the current tick were 500,
        /// entries at ticks 400 through 500 count and an entry at 399 does not. A type with no key
        /// returns 0.
        /// </summary>
        public float DailyProduction(ResourceType type)
        {
            if (!_history.ContainsKey(type))
            {
                return 0;
            }

            var dailyHistory = _history[type].FindAll(t => t.Item1 >= _tickFunc() - Time.Tick.TicksPerDay);
            float dailyProduction = 0;
            foreach (var production in dailyHistory)
            {
                dailyProduction += production.Item2;
            }

            return dailyProduction;
        }

        /// <summary>
        /// Replaces any existing history for this type with a copy of the given list. It then
        /// prunes every type, so restored entries older than the retention window are dropped at
        /// once.
        /// </summary>
        public void InitializeHistory(ResourceType type, IList<Tuple<int, float>> history)
        {
            _history ??= new Dictionary<ResourceType, List<Tuple<int, float>>>();
            _history[type] = new List<Tuple<int, float>>(history);

            ClearOldHistory();
        }

        /// <summary>
        /// Drops every entry whose tick is more than 3360 ticks before the current tick, across all
        /// types. A list can end up empty, but its key stays in the map.
        /// </summary>
        private void ClearOldHistory()
        {
            foreach (var (type, productions) in _history)
            {
                productions.RemoveAll(t => t.Item1 < _tickFunc() - 3360);
            }
        }

        public float CapacityLeft(ResourceType type)
        {
            return _underlyingResourceStorage.CapacityLeft(type);
        }

        public float FillRatio => _underlyingResourceStorage.FillRatio;

        public float Amount(ResourceType type)
        {
            return _underlyingResourceStorage.Amount(type);
        }

        public float RemoveAll(ResourceType type)
        {
            return _underlyingResourceStorage.RemoveAll(type);
        }

        public void TransferAllTo(ResourceType type, IResourceStorage otherStorage)
        {
            _underlyingResourceStorage.TransferAllTo(type, otherStorage);
        }

        public void TransferAllResourcesTo(IResourceStorage otherStorage)
        {
            _underlyingResourceStorage.TransferAllResourcesTo(otherStorage);
        }

        public void Remove(ResourceType type, float amount)
        {
            _underlyingResourceStorage.Remove(type, amount);
        }

        public float RemoveUpTo(ResourceType type, float amount)
        {
            return _underlyingResourceStorage.RemoveUpTo(type, amount);
        }

        public bool Has(ResourceType type, float amount)
        {
            return _underlyingResourceStorage.Has(type, amount);
        }

        public bool HasAny(ResourceType type)
        {
            return _underlyingResourceStorage.HasAny(type);
        }

        public bool HasAtLeastOne(ResourceType type)
        {
            return _underlyingResourceStorage.HasAtLeastOne(type);
        }

        public bool HasAny()
        {
            return _underlyingResourceStorage.HasAny();
        }

        public bool HasAnyMaterials()
        {
            return _underlyingResourceStorage.HasAnyMaterials();
        }

        public bool HasAnyMedicine()
        {
            return _underlyingResourceStorage.HasAnyMedicine();
        }

        public bool IsEmpty(ResourceType type)
        {
            return _underlyingResourceStorage.IsEmpty(type);
        }

        public bool TryToAddOrTakeIfFull(ResourceType type, float amount, float maximumAmountToTake, out float result)
        {
            return _underlyingResourceStorage.TryToAddOrTakeIfFull(type, amount, maximumAmountToTake, out result);
        }

        public void Remove(IResources resources)
        {
            _underlyingResourceStorage.Remove(resources);
        }

        public bool CanAdd(IResources resources)
        {
            return _underlyingResourceStorage.CanAdd(resources);
        }

        public bool CanAdd(ResourceType type, float amount)
        {
            return _underlyingResourceStorage.CanAdd(type, amount);
        }

        public bool CanRemove(IResources resources)
        {
            return _underlyingResourceStorage.CanRemove(resources);
        }

        public float Capacity => _underlyingResourceStorage.Capacity;

        public void SetCapacity(Func<float> capacityFunc)
        {
            _underlyingResourceStorage.SetCapacity(capacityFunc);
        }

        public IDictionary<ResourceType, float> Amounts => _underlyingResourceStorage.Amounts;

        /// <summary>
        /// The live history dictionary is handed to the DTO together with the wrapped storage's
        /// amounts.
        /// </summary>
        public ResourceStorageDto ToDto()
        {
            return new ResourceStorageDto(Amounts, _history);
        }

        public void Initialize(ResourceType type, float amount)
        {
            _underlyingResourceStorage.Initialize(type, amount);
        }

        public IResources ToResources()
        {
            return _underlyingResourceStorage.ToResources();
        }

        /// <summary>
        /// The hourly check reads the tick function rather than the tick passed in, so the event
        /// fires whenever that clock is a multiple of TicksPerHour. Pruning runs only on rounds
        /// where tick.IsNthRound(TicksPerDay) holds.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (_tickFunc() % Time.Tick.TicksPerHour == 0) OnProductionStatsChanged?.Invoke();

            if (tick.IsNthRound(Time.Tick.TicksPerDay)) ClearOldHistory();
        }
    }
}
