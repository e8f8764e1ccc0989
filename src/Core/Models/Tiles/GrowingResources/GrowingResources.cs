/*
 * Keeps a fixed-size array of slots for one tile's resources and fills free slots at random
 * indices. Each tick it may grow by chance: its own growth rate depends on how many resources
 * exist, and an empty tile may be reseeded by neighbours that can overflow. Harvesters reserve
 * individual resources by id through BeginHarvesting, and EndHarvesting removes the reserved ones
 * and raises the harvested, changed and count events. Balancing, Modifiers and
 * SomethingPreventsGrowth must be set before Initialize or the first Tick, because the array size
 * and growth read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public abstract class GrowingResources<T> : IGrowingResources<T>, ITickable, IHarvestableResources where T : IGrowingResource<T>
    {
        private readonly int _initialCount;
        private readonly IEnumerable<int> _harvesters;

        private T[] _resourcePositions;
        protected abstract T NewResource(int index);

        public Func<bool> SomethingPreventsGrowth { private get; set; }

        /// <summary>
        /// The array is allocated lazily, so its size is read from Balancing on first use, after
        /// the setter has run, rather than in the constructor.
        /// </summary>
        private T[] ResourcePositions => _resourcePositions ??= new T[MaximumNumberOfResources];
        private readonly IList<IGrowingResources<T>> _neighbouringResources = new List<IGrowingResources<T>>();

        protected GrowingResources(int initialCount, IEnumerable<int> harvesters)
        {
            _initialCount = initialCount;
            _harvesters = harvesters;
        }

        public void Tick(Tick tick)
        {
            Grow();
        }

        private void Grow()
        {
            // Growth stops when something prevents it, when the tile is full, or when the
            // modifiers disable growth.
            if (!CanSpawnNewResource) return;

            GrowSelf();

            OverflowGrow();
        }

        private void GrowSelf()
        {
            // Counts at or below NoGrowthCount never grow on their own. With NoGrowthCount 0 and
            // SlowGrowthMaxCount 3, an empty tile depends on overflow, counts 1 to 3 roll
            // SlowGrowthP, and counts of 4 or more roll NormalGrowthP.
            if (Count <= Balancing.Growth.NoGrowthCount) return;
            if (IsFull) return;

            if (Count <= Balancing.Growth.SlowGrowthMaxCount)
            {
                if (SlowGrowthP.Evaluate())
                {
                    Spawn();
                }
                return;
            }

            if (NormalGrowthP.Evaluate())
            {
                Spawn();
            }
        }

        private void OverflowGrow()
        {
            // Only an empty tile is reseeded. Each neighbour that can overflow adds OverflowP to a
            // single roll, so two such neighbours at 0.1 give one roll at 0.2.
            if (!IsEmpty) return;

            var p = 0f;
            for (var i = 0; i < _neighbouringResources.Count; i++)
            {
                if (_neighbouringResources[i].CanOverflow)
                {
                    p += OverflowP;
                }
            }

            if (p.Evaluate())
            {
                Spawn();
            }
        }

        /// <summary>
        /// Initialize resources with initial count and harvesters
        /// </summary>
        public void Initialize()
        {
            // Harvesters are reserved after spawning, one resource each. If there are more
            // harvesters than free resources, BeginHarvesting throws.
            Spawn(_initialCount);
            foreach (var harvester in _harvesters)
            {
                BeginHarvesting(harvester, 1);
            }
        }

        public void Spawn()
        {
            if (IsFull) throw new ArgumentException($"Can not add any new resources, the {GetType()} is full");
            var oldCount = Count;
            int newIndex;
            do
            {
                // Random indices are retried until a free slot turns up; the IsFull check
                // guarantees one exists, though an almost full array needs more attempts.
                newIndex = Random.NonDeterministicRange(0, MaximumNumberOfResources);
            } while (ResourcePositions[newIndex] != null);

            // Count rises before the new resource is created, so the count event reports the old
            // and the new value.
            Count++;

            var newResource = NewResource(newIndex);
            ResourcePositions[newIndex] = newResource;
            OnResourceSpawned?.Invoke(newResource);
            OnResourcesChanged?.Invoke();
            OnCountChanged?.Invoke(oldCount, Count);
        }

        public void SpawnToTheMaximum()
        {
            // Fills every remaining slot. At zero free slots the loop spawns nothing.
            Spawn(MaximumNumberOfResources - Count);
        }

        private void Spawn(int count)
        {
            for (var i = 0; i < count; i++)
            {
                Spawn();
            }
        }

        public void BeginHarvesting(int harvester, int amount)
        {
            if (!HasAnyResourceToHarvest) throw new InvalidOperationException("No resource available to harvest");
            // The scan starts at a random index and wraps with modulo, reserving free resources
            // until amount is met or none are free. It can therefore reserve fewer than amount
            // without an error.
            var index = Random.NonDeterministicRange(0, MaximumNumberOfResources);
            do
            {
                var resource = ResourcePositions[index % MaximumNumberOfResources];
                if (resource != null && resource.CanBeHarvested)
                {
                    resource.BeginHarvesting(harvester);
                    amount--;
                }

                index++;
            } while (amount > 0 && HasAnyResourceToHarvest);
        }

        public bool IsHarvestedBy(int harvester)
        {
            return Resources.Any(r => r.IsReservedBy(harvester));
        }

        public void AbortHarvesting(int harvester)
        {
            // Releases every reservation held by this harvester without removing any resource or
            // raising events.
            foreach (var resource in ResourcePositions)
            {
                if (resource == null) continue;
                if (resource.IsReservedBy(harvester))
                {
                    resource.AbortHarvesting();
                }
            }
        }

        /// <summary>
        /// Removes each resource reserved by the harvester, clears its slot, lowers Count and
        /// returns how many were removed. The changed and count events fire once at the end, even
        /// when nothing was removed.
        /// </summary>
        public int EndHarvesting(int harvester)
        {
            var oldCount = Count;
            var resourcesChanged = 0;
            for (var i = 0; i < ResourcePositions.Length; i++)
            {
                var resource = ResourcePositions[i];
                if (resource != null && resource.IsReservedBy(harvester))
                {
                    resource.EndHarvesting();
                    ResourcePositions[i] = default;
                    Count--;
                    OnResourceHarvested?.Invoke(resource);
                    resourcesChanged++;
                }
            }

            OnResourcesChanged?.Invoke();
            OnCountChanged?.Invoke(oldCount, Count);
            
            return resourcesChanged;
        }

        public void AddNeighbouringResources(IGrowingResources<T> neighbouringResources)
        {
            _neighbouringResources.Add(neighbouringResources);
        }

        public IEnumerable<T> Resources => ResourcePositions.Where(t => t != null);

        /// <summary>
        /// Yields one entry per reserved resource, so a harvester holding two resources appears
        /// twice.
        /// </summary>
        public List<int> Harvesters =>
            Resources
                .Where(r => r.Harvester.HasValue)
                .Select(r => r.Harvester!.Value)
                .ToList();

        public int Count { get; private set; }
        public bool CanSpawnNewResource => !SomethingPreventsGrowth() && !IsFull && !NoGrowth;

        public event ResourcesChangedHandler OnResourcesChanged;
        public event ResourceSpawnedHandler<T> OnResourceSpawned;
        public event ResourceHarvestedHandler<T> OnResourceHarvested;
        public event CountChangedHandler OnCountChanged;

        public bool IsEmpty => Count == 0;
        /// <summary>
        /// Needs at least one unreserved resource, not just a nonzero count.
        /// </summary>
        public bool HasAnyResourceToHarvest => !IsEmpty && ResourcePositions.Any(t => t != null && t.CanBeHarvested);
        public bool CanOverflow => Count >= Balancing.OverflowGrowth.OverflowMinCount;

        /// <summary>
        /// Count matches the number of filled slots, because Spawn and EndHarvesting update both
        /// together.
        /// </summary>
        private bool IsFull => Count == MaximumNumberOfResources;
        private int MaximumNumberOfResources => Balancing.maximumNumberOfResources;
        public int GetOriginalResourceCount(bool includeOffset = true) => MaximumNumberOfResources;

        public int ReservedCount => ResourcePositions.Count(t => t != null && !t.CanBeHarvested);

        public GrowingResourceBalancing Balancing { protected get; set; }
        public IGrowingResourceModifiers Modifiers { private get; set; }
        private bool NoGrowth => Modifiers.NoGrowth;
        /// <summary>
        /// Each probability is scaled by the modifier multiplier, for example 0.05 times 1.5 gives
        /// 0.075.
        /// </summary>
        private float NormalGrowthP => Balancing.Growth.NormalGrowthP * Modifiers.GrowthPMultiplier;
        private float SlowGrowthP => Balancing.Growth.SlowGrowthP * Modifiers.GrowthPMultiplier;
        private float OverflowP => Balancing.OverflowGrowth.OverflowP * Modifiers.GrowthPMultiplier;
    }
}
