/*
 * Tree form of the no-growth placeholder; its shared Instance fills the tree slot of tiles without
 * trees.
 */
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.Forest {
    public class NoGrowthTrees : NoGrowthResources<Tree>, ITrees {
        
        public static readonly ITrees Instance = new NoGrowthTrees();
        
        public NoGrowthTrees() { }
        
    }
}
