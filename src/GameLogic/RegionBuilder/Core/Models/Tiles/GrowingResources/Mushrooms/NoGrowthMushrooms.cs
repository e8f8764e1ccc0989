/*
 * Mushroom form of the no-growth placeholder; its shared Instance fills the mushroom slot of tiles
 * without mushrooms.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms {
    public class NoGrowthMushrooms : NoGrowthResources<Mushroom>, IMushrooms {
        
        public static readonly IMushrooms Instance = new NoGrowthMushrooms();
        
        public NoGrowthMushrooms() { }
        
    }
}
