/*
 * Implements IHarvestableResources for a tile that has nothing to harvest. Every query reports
 * zero, empty or false, the count event drops its subscribers, and each harvesting call throws, so
 * callers must check HasAnyResourceToHarvest or IsEmpty before they try to harvest.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public class EmptyCountableResources : IHarvestableResources
    {
        /// <summary>
        /// The accessors are empty because the count never changes, so handlers are discarded and
        /// never invoked.
        /// </summary>
        public event CountChangedHandler OnCountChanged
        {
            add { }
            remove { }
        }
        
        /// <summary>
        /// One list is created per instance, and this class never adds to it.
        /// </summary>
        public List<int> Harvesters { get; } = new List<int>();
        public bool IsEmpty => true;
        public bool HasAnyResourceToHarvest => false;
        public int Count => 0;
        public int GetOriginalResourceCount(bool includeOffset = true) => 0;
        public int ReservedCount => 0;

        public void BeginHarvesting(int harvester, int amount)
        {
            throw new ArgumentException("Method must not be called on EmptyCountableResources");
        }

        public bool IsHarvestedBy(int harvester)
        {
            throw new ArgumentException("Method must not be called on EmptyCountableResources");
        }

        public void AbortHarvesting(int harvester)
        {
            throw new ArgumentException("Method must not be called on EmptyCountableResources");
        }

        public int EndHarvesting(int harvester)
        {
            throw new ArgumentException("Method must not be called on EmptyCountableResources");
        }
    }
}
