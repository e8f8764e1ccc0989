/*
 * Empty countable placeholder for rocks, shared through Instance.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Rocks {
    public class EmptyRocks : EmptyCountableResources, IRocks {
        public static readonly IRocks Instance = new EmptyRocks();
        public EmptyRocks() { }
    }
}
