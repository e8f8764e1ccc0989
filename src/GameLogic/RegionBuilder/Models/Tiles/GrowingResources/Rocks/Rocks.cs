/*
 * Rocks as countable resources; the constructor initializes them at once with fresh no-growth
 * balancing and modifiers, not with caller-supplied values.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Rocks {
    public class Rocks : CountableResources, IRocks {
        public Rocks(int count, IEnumerable<int> harvesters, int originalResourceCount) : base(count, harvesters, originalResourceCount) {
            Initialize(new NoGrowthCountableResourceBalancing(), new NoGrowthCountableResourceModifiers());
        }
    }
}
