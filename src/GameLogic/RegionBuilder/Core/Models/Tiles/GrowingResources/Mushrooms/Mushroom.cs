/*
 * Declares a growing resource typed on itself; its only constructor passes its index unchanged to
 * the base constructor.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms {
    public class Mushroom : GrowingResource<Mushroom> {
        public Mushroom(int index) : base(index) { }
    }
}
