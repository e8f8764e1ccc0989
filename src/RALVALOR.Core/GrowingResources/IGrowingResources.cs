/*
 * A tickable collection of growing resources of type T that also meets the IHarvestableResources
 * harvesting contract. Its dependencies arrive through write-only properties for the growth check,
 * balancing and modifiers. Neighbouring collections are linked with AddNeighbouringResources.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Time;
using RALVALOR.Core.Balancings.GrowingResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    /// <summary>
    /// Each handler type is contravariant in T, so a handler that takes a base type can serve a
    /// more derived resource.
    /// </summary>
    public delegate void ResourceSpawnedHandler<in T>(T resource);
    public delegate void ResourceStartHarvestHandler<in T>(T resource);
    public delegate void ResourceHarvestedHandler<in T>(T resource);
    public delegate void ResourcesChangedHandler();
    
    /// <summary>
    /// T is constrained to IGrowingResource&lt;T&gt;, so each element's own events are typed with
    /// its concrete type.
    /// </summary>
    public interface IGrowingResources<T> : ITickable, IHarvestableResources where T : IGrowingResource<T>
    {
        event ResourcesChangedHandler OnResourcesChanged;
        event ResourceSpawnedHandler<T> OnResourceSpawned;
        event ResourceHarvestedHandler<T> OnResourceHarvested;
        IEnumerable<T> Resources { get; }
        bool CanSpawnNewResource { get; }
        bool CanOverflow { get; }
        void Initialize();
        void Spawn();
        void SpawnToTheMaximum();
        /// <summary>
        /// This predicate is set-only: the collection can call it, but callers cannot read it back.
        /// </summary>
        Func<bool> SomethingPreventsGrowth { set; }
        void AddNeighbouringResources(IGrowingResources<T> neighbouringResources);
        GrowingResourceBalancing Balancing { set; }
        IGrowingResourceModifiers Modifiers { set; }
    }
}
