/*
 * Builds a fixed starting map on top of the base map setup. Once the base initial state finishes,
 * it lays out hand-placed tile patches, opens plain areas, fills every remaining position with
 * forest and links neighbours. It then places the buildings around the center, the antelope herds,
 * the agents and the trees. The order of these steps matters: trees are spawned last on tiles that
 * must already exist. Every hand-placed position is a chain of six-direction steps from
 * MapShape.Center.
 */
using System.Collections;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.Randomness;
using Zenject;

using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Maps
{
    public class BalancingMap : Map
    {
        [Inject]
        public BalancingMap(
            MapConfiguration mapConfiguration,
            Balancing balancing,
            ITileService tileService,
            IAgentService agentService,
            IMapShapeService mapShapeService)
            : base(mapConfiguration, balancing, mapShapeService, tileService, agentService)
        {
        }

        /// <summary>
        /// The base enumerator is drained one step per yield, so the base setup is spread over
        /// frames. After that, all the placement below runs in a single step. PlaceTiles has to
        /// come first, because the later steps read or fill tiles at map positions.
        /// </summary>
        protected override IEnumerator CreateInitialStateAsync()
        {
            var initialStateEnumerator = base.CreateInitialStateAsync();

            while (initialStateEnumerator.MoveNext())
            {
                yield return null;
            }

            PlaceTiles();
            ExploreAreaAroundCenter();
            PlaceBuildings();
            PlaceAntelopeHerds();
            PlaceAgents();
            PlaceTrees();
        }

        /// <summary>
        /// Overrides the base value with 8.
        /// </summary>
        protected override int DistanceFromFireToPlaceAgents => 8;

        private void PlaceTiles()
        {
            // mushroom swamps
            var tileA = MapShape.Center.GoRight(5).GoDownRight(4);
            // Each patch is four tiles: the anchor, its Right, its DownRight and DownRight.Right.
            // The poppy and toad patches below mirror this shape leftward.
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileA, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileA.Right, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileA.DownRight, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileA.DownRight.Right, 5);
            var tileB = MapShape.Center.GoLeft(20);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileB, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileB.Right, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileB.DownRight, 5);
            PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, tileB.DownRight.Right, 5);

            // poppy fields
            var tileC = MapShape.Center.GoLeft(6).GoDownLeft(4);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileC, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileC.Left, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileC.DownLeft, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileC.DownLeft.Left, 5);
            var tileD = MapShape.Center.GoRight(10).GoDownRight(10);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileD, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileD.Left, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileD.DownLeft, 5);
            PlaceTile(TileType.PoppyField, TileStyle.Style1, tileD.DownLeft.Left, 5);

            // toad ponds
            var tileE = MapShape.Center.GoUpLeft(6).GoUpRight(2);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileE, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileE.Left, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileE.DownLeft, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileE.DownLeft.Left, 5);
            var tileF = MapShape.Center.GoUpRight(12).GoRight(7);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileF, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileF.Left, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileF.DownLeft, 5);
            PlaceTile(TileType.ToadPond, TileStyle.Style1, tileF.DownLeft.Left, 5);

            // rocks
            var tileG = MapShape.Center.GoLeft(5).GoUpLeft(4);
            // The first rock band is four columns wide along Right, with a DownRight tile under
            // each column, giving 8 tiles. The tileH band below is six columns wide, giving 12
            // tiles.
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileG.Right.Right.Right.DownRight, 100);
            var tileH = MapShape.Center.GoRight(2).GoUpRight(38);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right.Right.DownRight, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right.Right.Right, 100);
            PlaceTile(TileType.Rock, TileStyle.Style1, tileH.Right.Right.Right.Right.Right.DownRight, 100);

            // spawn mushrooms
            foreach (var tile in TileService.GetTilesOfType<MushroomSwampTile>())
            {
                tile.Resources.Mushrooms.SpawnToTheMaximum();
            }

            // Four random positions are chosen from those with at least one empty position within
            // distance 7. Because forest is placed only afterwards, most of the map still
            // qualifies at this point. Each chosen position grows a plain area through ExpandArea.
            foreach (var position in MapShape.Positions.Where(position => position.WithinDistance(7).Any(p => !TileService.Exists(p))).TakeRandom(4))
            {
                ExpandArea(position, TileType.Plain, TileStyle.Style1, 1f, 0.5f);
            }

            // forests
            foreach (var position in MapShape.Positions)
            {
                // Every position still empty after the patches and plains becomes forest. After
                // this loop every position in MapShape has a tile. PlaceTrees relies on that,
                // since it calls TileService.Get on any position without checking.
                if (!TileService.Exists(position))
                {
                    PlaceTile(TileType.Forest, TileStyle.Style1, position, 0);
                }
            }

            // set neighbouring tiles
            foreach (var tile in TileService.Tiles)
            {
                // Linking runs only after all tiles exist, so no neighbour is missed. Neighbouring
                // positions that lie off the map have no tile, and the Exists check skips them.
                foreach (var position in tile.Position.NeighbouringPositions)
                {
                    if (TileService.Exists(position))
                    {
                        tile.AddNeighbouringTile(TileService.Get(position));
                    }
                }
            }

            // Macro tiles are placed and the tile service is told placement is done only after
            // neighbours are linked.
            MacroTileService.PlaceAll();
            TileService.AllTilesPlaced();
        }

        private void PlaceTrees()
        {
            // Positions within distance 4 of the center are skipped. So are positions within
            // distance 3 of the point six steps left of the center. Only tiles whose tree resource
            // can still spawn count. At most 1000 of the remaining positions are taken at random.
            foreach (var position in MapShape.Positions
                .Where(p => MapShape.Center.DistanceTo(p) > 4)
                .Where(p => MapShape.Center.GoLeft(6).DistanceTo(p) > 3)
                .Where(p => TileService.Get(p).Resources.Trees.CanSpawnNewResource)
                .TakeRandom(1000))
            {
                // Each chosen tile gets a random count between 3 and the forest maximum from
                // Balancing, as bounded by the project's Random.Range. Spawn is then called once
                // per count.
                var resourcesCount = Random.Range(3, Balancing.Forest.maximumNumberOfResources);
                for (var i = 0; i < resourcesCount; i++)
                {
                    TileService.Get(position).Resources.Trees.Spawn();
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived map can replace the starting camp. Every building here is assigned
        /// to the Center quadrant. TheFire sits exactly on the center, and the other buildings are
        /// offset from it.
        /// </summary>
        protected virtual void PlaceBuildings()
        {
            var center = MapShape.Center;

            // center
            PlaceBuilding<TheFire>(center, QuadrantId.Center);
            PlaceBuilding<Stockpile>(center.GoLeft(4), QuadrantId.Center);
            PlaceBuilding<Granary>(center.GoRight(3), QuadrantId.Center);
            // There are 17 tents in all. Four diagonal arms hold tents at distances 3 through 6,
            // and one extra tent sits one step left of DownRight(6).
            PlaceBuilding<Tent>(center.GoUpRight(6), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpRight(3), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpRight(4), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpRight(5), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpLeft(6), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpLeft(3), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpLeft(4), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoUpLeft(5), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownLeft(6), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownLeft(3), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownLeft(4), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownLeft(5), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownRight(6), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownRight(3), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownRight(4), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownRight(5), QuadrantId.Center);
            PlaceBuilding<Tent>(center.GoDownRight(6).GoLeft(1), QuadrantId.Center);
            PlaceBuilding<SpiritLodge>(center.GoUpRight(4).GoLeft(3), QuadrantId.Center);
        }

        private void PlaceAntelopeHerds()
        {
            // Three herd centers are spread to different sides of the map. All three herds use the
            // same HerdSize values.
            var herdCenter1 = MapShape.Center.GoRight(11).GoUpRight(5);
            var herdCenter2 = MapShape.Center.GoLeft(25).GoUpLeft(18).GoUpRight(12);
            var herdCenter3 = MapShape.Center.GoDownRight(17).GoDownLeft(17);
            PlaceAntelopeHerd(herdCenter1, new HerdSize(90, 45, 25));
            PlaceAntelopeHerd(herdCenter2, new HerdSize(90, 45, 25));
            PlaceAntelopeHerd(herdCenter3, new HerdSize(90, 45, 25));
        }
    }
}
