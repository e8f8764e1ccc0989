/*
 * Poppy kind of GrowingResources, started with an initial count and harvester ids; NewResource
 * wraps a given index in a new Poppy.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Poppies {
    public class Poppies : GrowingResources<Poppy>, IPoppies {
        public Poppies(int initialCount, IEnumerable<int> harvesters) : base(initialCount, harvesters) { }
        protected override Poppy NewResource(int index) {
            return new Poppy(index);
        }
    }
}
