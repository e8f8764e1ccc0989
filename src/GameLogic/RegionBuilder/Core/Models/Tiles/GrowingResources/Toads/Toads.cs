/*
 * Toad kind of GrowingResources, started with an initial count and harvester ids; NewResource
 * wraps a given index in a new Toad.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Toads {
    public class Toads : GrowingResources<Toad>, IToads {
        public Toads(int initialCount, IEnumerable<int> harvesters) : base(initialCount, harvesters) { }
        protected override Toad NewResource(int index) {
            return new Toad(index);
        }
    }
}
