/*
 * Declares a growing resource typed on itself; its only constructor passes its index unchanged to
 * the base constructor.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Forest {
    public class Tree : GrowingResource<Tree> {
        public Tree(int index) : base(index) { }
    }
}
