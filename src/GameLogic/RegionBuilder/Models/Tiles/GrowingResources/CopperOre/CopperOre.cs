/*
 * Copper ore as countable resources; its constructor initializes it at once with fresh no-growth
 * balancing and modifiers instead of values supplied by the caller.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre {
    public class CopperOre : CountableResources, ICopperOre {
        public CopperOre(int count, IEnumerable<int> harvesters, int originalResourceCount) : base(count, harvesters, originalResourceCount) {
            Initialize(new NoGrowthCountableResourceBalancing(), new NoGrowthCountableResourceModifiers());
        }
    }
}
