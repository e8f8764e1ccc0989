/*
 * Mushroom kind of GrowingResources, started with an initial count and harvester ids; NewResource
 * wraps a given index in a new Mushroom.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms {
    public class Mushrooms : GrowingResources<Mushroom>, IMushrooms {
        public Mushrooms(int initialCount, IEnumerable<int> harvesters) : base(initialCount, harvesters) { }
        protected override Mushroom NewResource(int index) { 
            return new Mushroom(index);
        }
    }
}
