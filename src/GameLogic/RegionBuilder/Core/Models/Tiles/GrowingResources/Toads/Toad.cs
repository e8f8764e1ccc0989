/*
 * Declares a growing resource typed on itself; its only constructor passes its index unchanged to
 * the base constructor.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Toads {
    public class Toad : GrowingResource<Toad> {
        public Toad(int index) : base(index) { }
    }
}
