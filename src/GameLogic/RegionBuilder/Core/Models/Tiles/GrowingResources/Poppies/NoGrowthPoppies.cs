/*
 * Poppy form of the no-growth placeholder, shared through Instance by tiles without poppies.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Poppies {
    public class NoGrowthPoppies : NoGrowthResources<Poppy>, IPoppies {
        
        public static readonly IPoppies Instance = new NoGrowthPoppies();
        
        public NoGrowthPoppies() { }
        
    }
}
