/*
 * Empty countable placeholder for copper ore, shared through Instance by tiles without ore.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre {
    public class EmptyCopperOre : EmptyCountableResources, ICopperOre {
        public static readonly ICopperOre Instance = new EmptyCopperOre();
        public EmptyCopperOre() { }
    }
}
