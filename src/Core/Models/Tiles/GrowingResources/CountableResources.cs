/*
 * Tracks a tile's countable resource stock, which grows over ticks and is reserved, then removed,
 * by harvesters identified by integer ids. Count layers a modifier offset over a stored base
 * value. Harvesters holds one entry per reserved unit, and Tick adds one unit each time the growth
 * counter reaches the balancing interval. Initialize must be called before Count, the harvest
 * methods or Tick are used, because they read the balancing and modifiers it stores.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public abstract class CountableResources : ICountableResources, IHarvestableResources, ITickable
    {
        /// <summary>
        /// Stored without the modifier offset; Count adds the current offset on read, so a changed
        /// offset shifts Count without touching this field.
        /// </summary>
        private int _baseCount;
        private readonly int _originalResourceCount;
        
        private ICountableResourceBalancing _balancing;
        private ICountableResourceModifiers _modifiers;
        
        private int MaximumNumberOfResources => _balancing.MaximumNumberOfResources + _modifiers.ResourceCountOffset;

        private bool IsFull => Count == MaximumNumberOfResources;
        private bool CanSpawnNewResource => _balancing.HasGrowth && !IsFull && !_modifiers.NoGrowth;

        public bool IsEmpty => Count == 0;
        public bool HasAnyResourceToHarvest => ReservedCount < Count;
        
        public int TicksSinceLastGrowth { get; set; }
        
        public int Count
        {
            get => _baseCount + _modifiers.ResourceCountOffset;
            set
            {
                var oldCount = Count;
                var countChanged = _baseCount + _modifiers.ResourceCountOffset != value;
                // Subtracting the offset makes the getter return exactly value; for example,
                // offset 2 and value 7 stores 5.
                _baseCount = value - _modifiers.ResourceCountOffset;
                if (countChanged)
                {
                    OnCountChanged?.Invoke(oldCount, value);
                }
            }
        }

        public int GetOriginalResourceCount(bool includeOffset = true)
        {
            if (!includeOffset) return _originalResourceCount;

            return _originalResourceCount + _modifiers.ResourceCountOffset;
        }

        public int ReservedCount => Harvesters.Count;
        /// <summary>
        /// Holds one entry per reserved unit, so an id appears once for each unit it holds.
        /// </summary>
        public List<int> Harvesters { get; } = new List<int>();

        protected CountableResources(int count, IEnumerable<int> harvesters, int originalResourceCount)
        {
            TicksSinceLastGrowth = 0;
            _baseCount = count;
            _originalResourceCount = originalResourceCount;
            Harvesters.AddRange(harvesters);
        }

        public void BeginHarvesting(int harvester, int amount)
        {
            if (amount <= 0)
            {
                throw new ArgumentException("must be greater than zero", nameof(amount));
            }

            // Reserves at most what is still unreserved: with Count 3, one entry present and
            // amount 5, two entries are added and the rest of amount is dropped without error.
            while (amount > 0 && HasAnyResourceToHarvest)
            {
                Harvesters.Add(harvester);
                amount--;
            }
        }

        public bool IsHarvestedBy(int harvester)
        {
            return Harvesters.Contains(harvester);
        }

        public void AbortHarvesting(int harvester)
        {
            while (Harvesters.Contains(harvester))
            {
                Harvesters.Remove(harvester);
            }
        }

        public int EndHarvesting(int harvester)
        {
            var amount = 0;
            while (Harvesters.Contains(harvester))
            {
                Harvesters.Remove(harvester);
                amount++;
            }

            // Goes through the setter, so OnCountChanged fires only when at least one unit was
            // taken.
            Count -= amount;
            return amount;
        }

        public event CountChangedHandler OnCountChanged;

        public void Initialize(ICountableResourceBalancing balancing, ICountableResourceModifiers modifiers)
        {
            _balancing = balancing;
            _modifiers = modifiers;
        }
        
        public void Tick(Tick tick)
        {
            if (!CanSpawnNewResource) return;

            TicksSinceLastGrowth++;
            // The threshold is GrowthTicks times the multiplier, kept at least 1: GrowthTicks 10
            // with multiplier 1.5 grows every 15 ticks, and multiplier 0 grows every tick.
            if (TicksSinceLastGrowth >= Mathf.Clamp(_balancing.GrowthTicks * _modifiers.GrowthTimeMultiplier, 1, (float) int.MaxValue))
            {
                Count++;
                TicksSinceLastGrowth = 0;
            }
        }
    }
}
