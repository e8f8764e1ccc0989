/*
 * Null-object form of IGrowingResources<T> for tiles lacking a resource kind. It reports no
 * resources and a count of zero, and it ignores subscriptions, balancing, modifiers, neighbours
 * and ticks. Every spawn and harvest call throws ArgumentException. Each subclass keeps one shared
 * Instance that is used as a placeholder slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.GrowingResources {
    public class NoGrowthResources<T> : IGrowingResources<T> where T : IGrowingResource<T> {
        
        /// <summary>
        /// The add and remove accessors are empty, so handlers are never stored and these events
        /// never fire.
        /// </summary>
        public event ResourcesChangedHandler OnResourcesChanged {
            add { }
            remove { }
        }
        
        public event ResourceSpawnedHandler<T> OnResourceSpawned {
            add { }
            remove { }
        }
        
        public event ResourceHarvestedHandler<T> OnResourceHarvested {
            add { }
            remove { }
        }
        
        public IEnumerable<T> Resources => Enumerable.Empty<T>();
        public bool CanSpawnNewResource => false;
        
        public event CountChangedHandler OnCountChanged {
            add { }
            remove { }
        }
        
        public bool IsEmpty => true;
        public bool HasAnyResourceToHarvest => false;
        
        public int Count => 0;
        public int GetOriginalResourceCount(bool includeOffset = true) => 0;
        
        public int ReservedCount => 0;
        
        public bool CanOverflow => false;
        public List<int> Harvesters { get; } = new List<int>();
        
        /// <summary>
        /// private protected limits direct construction to subclasses in the same assembly; the
        /// per-type subclasses expose public constructors.
        /// </summary>
        private protected NoGrowthResources() { }

        /// <summary>
        /// Callers must check IsEmpty or HasAnyResourceToHarvest first, because all four harvesting
        /// calls throw instead of returning a neutral value.
        /// </summary>
        public void BeginHarvesting(int harvester, int amount) => throw new ArgumentException("Method must not be called on NoGrowthResources");
        public bool IsHarvestedBy(int harvester) => throw new ArgumentException("Method must not be called on NoGrowthResources");
        public void AbortHarvesting(int harvester) => throw new ArgumentException("Method must not be called on NoGrowthResources");
        public int EndHarvesting(int harvester) => throw new ArgumentException("Method must not be called on NoGrowthResources");
        
        /// <summary>
        /// Unlike spawning, Initialize, the setters, AddNeighbouringResources and Tick do nothing,
        /// so a container can call them on every slot without checks.
        /// </summary>
        public void Initialize() { }
        public void Spawn() => throw new ArgumentException("Method must not be called on NoGrowthResources");
        public void SpawnToTheMaximum() => throw new ArgumentException("Method must not be called on NoGrowthResources");
        
        public Func<bool> SomethingPreventsGrowth { set { } }
        public void AddNeighbouringResources(IGrowingResources<T> neighbouringResources) { }
        
        public Balancings.GrowingResources.GrowingResourceBalancing Balancing { set { } }
        public Balancings.GrowingResources.IGrowingResourceModifiers Modifiers { set { } }
        
        public void Tick(Tick tick) { }
    }
}
