/*
 * The growing resources on one tile, held as seven typed collections, each reachable by its own
 * property. GetResource returns one of them as IHarvestableResources for a given ResourceType. The
 * interface is tickable, takes a write-only Balancing, and links to neighbouring tiles through
 * AddNeighbouringResources.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.TileResources
{
    public interface ITileResources : ITickable
    {
        void AddNeighbouringResources(ITileResources neighbouringResources);
        void Initialize();
        IMushrooms Mushrooms { get; }
        ITrees Trees { get; }
        IRocks Rocks { get; }
        IPoppies Poppies { get; }
        IToads Toads { get; }
        ICopperOre CopperOre { get; }
        IRelic Relic { get; }
        Balancing Balancing { set; }
        /// <summary>
        /// Gives a type-neutral view to code that knows only a ResourceType, so that code need not
        /// pick one of the typed properties.
        /// </summary>
        IHarvestableResources GetResource(ResourceType resourceType);
        int TotalResourceCount { get; }
    }
}
