/*
 * Countable resource built from a count and harvesters, passing zero as the original resource
 * count.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Crops {
    public class Crops : CountableResources {
        public Crops(int count, IEnumerable<int> harvesters) : base(count, harvesters, 0) { }
    }
}
