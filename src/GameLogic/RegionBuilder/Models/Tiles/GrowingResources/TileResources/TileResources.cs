/*
 * Bundles the seven resource kinds one tile can hold, and each slot holds either a real resource
 * or a shared placeholder. Neighbour linking, Initialize, balancing and Tick are forwarded only to
 * mushrooms, trees, poppies and toads. Rocks, copper ore and the relic are left out of those calls
 * and are reached through their properties, GetResource and the total count.
 */
using System;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.GrowingResources.TileResources {
    public class TileResources : ITileResources {
        
        /// <summary>
        /// Every slot gets its placeholder, giving a tile with no resources.
        /// </summary>
        public TileResources() 
            : this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance,EmptyRocks.Instance, NoGrowthPoppies.Instance, NoGrowthToads.Instance, EmptyCopperOre.Instance, EmptyRelic.Instance) { }
        
        /// <summary>
        /// Each one-argument constructor fills one slot with the given resource and the other six
        /// with placeholders, so a tile built this way holds at most one real kind.
        /// </summary>
        public TileResources(ITrees trees) : 
            this(NoGrowthMushrooms.Instance, trees, EmptyRocks.Instance, NoGrowthPoppies.Instance, NoGrowthToads.Instance, EmptyCopperOre.Instance, EmptyRelic.Instance) { }
        
        public TileResources(IMushrooms mushrooms) : 
            this(mushrooms, NoGrowthTrees.Instance, EmptyRocks.Instance, NoGrowthPoppies.Instance, NoGrowthToads.Instance, EmptyCopperOre.Instance, EmptyRelic.Instance) { }
        
        public TileResources(IRocks rocks) : 
            this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance, rocks, NoGrowthPoppies.Instance, NoGrowthToads.Instance, EmptyCopperOre.Instance, EmptyRelic.Instance) { }

        public TileResources(IPoppies poppies) : 
            this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance, EmptyRocks.Instance, poppies, NoGrowthToads.Instance, EmptyCopperOre.Instance, EmptyRelic.Instance) { }
        
        public TileResources(IToads toads) : 
            this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance, EmptyRocks.Instance, NoGrowthPoppies.Instance, toads, EmptyCopperOre.Instance, EmptyRelic.Instance) { }

        public TileResources(ICopperOre copperOre) : 
            this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance, EmptyRocks.Instance, NoGrowthPoppies.Instance, NoGrowthToads.Instance, copperOre, EmptyRelic.Instance) { }

        public TileResources(IRelic relic) : 
            this(NoGrowthMushrooms.Instance, NoGrowthTrees.Instance, EmptyRocks.Instance, NoGrowthPoppies.Instance, NoGrowthToads.Instance, EmptyCopperOre.Instance, relic) { }

        /// <summary>
        /// Arguments are stored as given, and the public constructors pass the static placeholders,
        /// so many tiles reference the same placeholder objects.
        /// </summary>
        private TileResources(IMushrooms mushrooms, ITrees trees, IRocks rocks, IPoppies poppies, IToads toads, ICopperOre copperOre, IRelic relic) {
            Mushrooms = mushrooms;
            Trees = trees;
            Rocks = rocks;
            Poppies = poppies;
            Toads = toads;
            CopperOre = copperOre;
            Relic = relic;
        }

        /// <summary>
        /// Linking pairs like kinds slot by slot; a neighbour's placeholder is passed along too,
        /// and placeholder slots on this tile ignore whatever they receive.
        /// </summary>
        public void AddNeighbouringResources(ITileResources neighbouringResources) {
            Mushrooms.AddNeighbouringResources(neighbouringResources.Mushrooms);
            Trees.AddNeighbouringResources(neighbouringResources.Trees);
            Poppies.AddNeighbouringResources(neighbouringResources.Poppies);
            Toads.AddNeighbouringResources(neighbouringResources.Toads);
        }

        /// <summary>
        /// Placeholder slots ignore Initialize, so it can be called on all four slots whatever the
        /// tile holds.
        /// </summary>
        public void Initialize() {
            Mushrooms.Initialize();
            Trees.Initialize();
            Poppies.Initialize();
            Toads.Initialize();
        }

        public IMushrooms Mushrooms { get; }
        public ITrees Trees { get; }
        public IRocks Rocks { get; }
        public IPoppies Poppies { get; }
        public IToads Toads { get; }
        public ICopperOre CopperOre { get; }
        public IRelic Relic { get; }

        /// <summary>
        /// value must not be null, because its members are read directly; the Trees slot takes the
        /// Forest entry, and placeholder slots drop what they are given.
        /// </summary>
        public Balancing Balancing {
            set {
                Mushrooms.Balancing = value.Mushrooms;
                Trees.Balancing = value.Forest;
                Poppies.Balancing = value.Poppies;
                Toads.Balancing = value.Toads;
            }
        }

        /// <summary>
        /// Maps a ResourceType to its slot, for example Stone to Rocks and LogOfWood to Trees; an
        /// empty slot returns its placeholder, and any unlisted type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IHarvestableResources GetResource(ResourceType resourceType) 
            => resourceType switch {
                ResourceType.CopperOre => CopperOre,
                ResourceType.Stone => Rocks,
                ResourceType.Relic => Relic,
                ResourceType.Toad => Toads,
                ResourceType.Mushroom => Mushrooms,
                ResourceType.Poppy => Poppies,
                ResourceType.LogOfWood => Trees,
                _ => throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null)
            };

        /// <summary>
        /// Sums Count over all seven slots; NoGrowth placeholders add 0, so on a tile built with 4
        /// toads the growing kinds contribute exactly 4.
        /// </summary>
        public int TotalResourceCount =>
            CopperOre.Count +
            Rocks.Count +
            Relic.Count + 
            Toads.Count +
            Mushrooms.Count +
            Poppies.Count +
            Trees.Count;

        /// <summary>
        /// Only the growing kinds are ticked, in the order trees, mushrooms, poppies, toads, and
        /// placeholder slots ignore the tick.
        /// </summary>
        public void Tick(Tick tick) {
            Trees.Tick(tick);
            Mushrooms.Tick(tick);
            Poppies.Tick(tick);
            Toads.Tick(tick);
        }
        
    }
}
