/*
 * Tree kind of GrowingResources, started with an initial count and harvester ids; NewResource
 * wraps a given index in a new Tree.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Forest {
    public class Trees : GrowingResources<Tree>, ITrees {
        public Trees(int initialCount, IEnumerable<int> harvesters) : base(initialCount, harvesters) { }
        protected override Tree NewResource(int index) {
            return new Tree(index);
        }
    }
}
