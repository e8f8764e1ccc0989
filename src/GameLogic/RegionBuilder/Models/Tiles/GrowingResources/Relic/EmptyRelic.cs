/*
 * Empty countable placeholder for the relic, shared through Instance.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Relic {
    public class EmptyRelic : EmptyCountableResources, IRelic {
        public static readonly IRelic Instance = new EmptyRelic();
        public EmptyRelic() { }
    }
}
