/*
 * Relic as countable resources; unlike rocks and copper ore, it is initialized with the balancing
 * and modifiers that the caller passes in.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Relic {
    public class Relic : CountableResources, IRelic {
        public Relic(int count, IEnumerable<int> harvesters, ICountableResourceModifiers modifiers, ICountableResourceBalancing balancing, int originalResourceCount) : base(count, harvesters, originalResourceCount) {
            Initialize(balancing, modifiers);
        }
    }
}
