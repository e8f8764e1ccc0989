/*
 * Declares a growing resource typed on itself; its only constructor passes its index unchanged to
 * the base constructor.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Poppies {
    public class Poppy : GrowingResource<Poppy> {
        public Poppy(int index) : base(index) { }
    }
}
