/*
 * Toad form of the no-growth placeholder, shared through Instance by tiles without toads.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Toads {
    public class NoGrowthToads : NoGrowthResources<Toad>, IToads {
        
        public static readonly IToads Instance = new NoGrowthToads();
        
        public NoGrowthToads() { }
        
    }
}
