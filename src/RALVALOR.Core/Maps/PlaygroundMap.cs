/*
 * Builds a fixed playground map by overriding the initial-state step with hand-placed content.
 * Base setup runs first, then the center resource account is credited with wood and food. Tiles
 * are placed next, and every position gets one before the tile services are told placement is
 * done. Buildings, tents, agents, trees, herds, perks and agent opinions follow. Finally the night
 * horn is activated and its automation switched on. The order matters: tree spawning reads tiles
 * that must already exist, and opinions look up agents that PlaceAgents must already have created.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using Zenject;
namespace RALVALOR.Core.Maps
{
    public class PlaygroundMap : Map
    {
        /// <summary>
        /// Set by Zenject field injection after construction, so it is only usable once injection
        /// has finished, which is before CreateInitialStateAsync runs.
        /// </summary>
        [Inject]
        private IPerkService _perkService;

        [Inject]
        private INightHornAutomationService _nightHornAutomationService;
        
        [Inject]
        public PlaygroundMap(MapConfiguration mapConfiguration, Balancing balancing, ITileService tileService,
            IAgentService agentService, IMapShapeService mapShapeService) : base(mapConfiguration, balancing, mapShapeService,
            tileService, agentService) { }

        protected override IEnumerator CreateInitialStateAsync()
        {
            // The base enumerator is consumed here rather than yielded, so base setup has finished
            // before any of the content below is added.
            base.CreateInitialStateAsync().IterateAll();

            ResourceAccountService.Center.Add(ResourceType.Wood, 5000);
            ResourceAccountService.Center.Add(ResourceType.Food, 2000);
            
            PlaceTiles();
            ExploreAreaAroundCenter();
            
            PlaceBuildings();
            PlaceTents();

            PlaceAgents();

            PlaceTrees();

            PlaceHerds();

            AddPerks();

            SetOpinions();

            // Activated in Initial mode before automation is enabled, so automation starts from
            // that state.
            NightHornService.Activate(NightHornMode.Initial);
            _nightHornAutomationService.Enabled = true;

            // Nothing is ever yielded, so all of the setup runs on the first MoveNext call.
            yield break;
        }

        private void PlaceTiles()
        {
             // Offset, in steps, of the swamp and poppy clusters to the right and left of the
             // center.
             const int size = 4;

             // Each cluster is four tiles: an anchor, its neighbour to one side, the tile
             // diagonally below it, and that tile's neighbour, forming a small rhombus.
             Position area1 = MapShape.Center.GoRight(size).GoDownRight(2);
             PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, area1, 5);
             PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, area1.Right, 5);
             PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, area1.DownRight, 5);
             PlaceTile(TileType.MushroomSwamp, TileStyle.Style1, area1.DownRight.Right, 5);

             Position area2 = MapShape.Center.GoLeft(size).GoDownLeft(2);
             PlaceTile(TileType.PoppyField, TileStyle.Style1, area2, 5);
             PlaceTile(TileType.PoppyField, TileStyle.Style1, area2.Left, 5);
             PlaceTile(TileType.PoppyField, TileStyle.Style1, area2.DownLeft, 5);
             PlaceTile(TileType.PoppyField, TileStyle.Style1, area2.DownLeft.Left, 5);

             Position area3 = MapShape.Center.GoDownRight(3).GoDownLeft(2);
             PlaceTile(TileType.ToadPond, TileStyle.Style1, area3, 5);
             PlaceTile(TileType.ToadPond, TileStyle.Style1, area3.Left, 5);
             PlaceTile(TileType.ToadPond, TileStyle.Style1, area3.DownLeft, 5);
             PlaceTile(TileType.ToadPond, TileStyle.Style1, area3.DownLeft.Left, 5);
             
             Position area4 = MapShape.Center.GoLeft(5).GoUpLeft(4);
             const int rockCost = 500;
             PlaceTile(TileType.Rock, TileStyle.Style1, area4, rockCost);
             PlaceTile(TileType.Rock, TileStyle.Style1, area4.Right, rockCost);
             PlaceTile(TileType.Rock, TileStyle.Style1, area4.DownRight, rockCost);
             PlaceTile(TileType.Rock, TileStyle.Style1, area4.Right.DownRight, rockCost);

             // Seeds must already hold a tile, so at this point they can only come from the
             // clusters above or from base setup. Four seeds are picked at random within Size - 7
             // steps of the center, and a plain area is grown from each.
             foreach (Position center in MapShape.Center.WithinDistance(MapConfiguration.Size - 7).Where(TileService.Exists)
                          .TakeRandom(4))
             {
                 ExpandArea(center, TileType.Plain, TileStyle.Style1, 1f, 0.5f);
             }

             // Every position still empty becomes Forest. This guarantees a tile everywhere before
             // macro tiles are placed and AllTilesPlaced is signalled.
             foreach (Position position in MapShape.Positions)
             {
                 if (!TileService.Exists(position))
                 {
                     PlaceTile(TileType.Forest, TileStyle.Style1, position, 0);
                 }
             }
             
             MacroTileService.PlaceAll();
             TileService.AllTilesPlaced();
        }

        private void PlaceTrees()
        {
            // Candidates are positions more than 7 steps from the center, more than 7 steps from
            // the point four steps below it, and more than 3 steps from the point six steps to its
            // left. Their tile must also be able to take a new tree. Up to 150 of these are chosen
            // at random.
            foreach (Position position in MapShape.Positions.Where(p => MapShape.Center.DistanceTo(p) > 7).Where(p => MapShape.Center.DownLeft.DownRight.DownLeft.DownRight.DistanceTo(p) > 7)
                         .Where(p => MapShape.Center.GoLeft(6).DistanceTo(p) > 3)
                         .Where(p => TileService.Get(p).Resources.Trees.CanSpawnNewResource)
                         .TakeRandom(150))
            {
                // The loop declares the count i and the counter _ together, then spawns i trees on
                // the tile. For example, a draw of 3 calls Spawn three times, and a draw of 0
                // leaves the tile bare.
                for (int i = Util.Randomness.Random.Range(0, Balancing.Forest.maximumNumberOfResources), _ = 0; _ < i; _++)
                {
                    TileService.Get(position).Resources.Trees.Spawn();
                }
            }
        }

        private void AddPerks()
        {
            _perkService.Add(PerkType.HighInfluence);
            _perkService.Add(PerkType.LowAgentFear, 1, 2, 3);
        }

        private void SetOpinions()
        {
            // Agents with ids 1 to 5 are looked up one by one. IfPresent skips any id that has no
            // agent. Each agent found gets an independent random shift toward the Protection
            // faction and another toward the Improvement faction.
            for (var i = 1; i <= 5; i++)
            {
                AgentService.FindById(i)
                    .IfPresent(a => a.Opinions.ChangeOpinion(PhilosophyType.Protection.ToFaction(), Util.Randomness.Random.Range(-50, 50)));
                AgentService.FindById(i)
                    .IfPresent(a => a.Opinions.ChangeOpinion(PhilosophyType.Improvement.ToFaction(), Util.Randomness.Random.Range(-50, 50)));
            }
        }

        private void PlaceBuildings()
        {
            // TheFire sits on the center. Every other building is placed by a chain of single
            // steps from the center.
            PlaceBuilding<TheFire>(MapShape.Center);
            PlaceBuilding<SpiritLodge>(MapShape.Center.DownRight.DownRight.DownRight.Right);
            PlaceBuilding<HuntersHall>(MapShape.Center.Right.Right.Right.UpLeft);
            PlaceBuilding<LumberCamp>(MapShape.Center.UpLeft.UpRight.UpLeft.UpRight.UpLeft.UpRight);
            PlaceBuilding<YellowMedicineFarm>(MapShape.Center.Right.Right.Right.Right.DownRight);
            PlaceBuilding<RedMedicineFarm>(MapShape.Center.Left.Left.Left.Left.Left.Left.DownLeft.DownLeft);
            PlaceBuilding<GreenMedicineFarm>(MapShape.Center.DownRight.DownRight.DownRight.DownLeft.DownRight.DownLeft);
            PlaceBuilding<StonePit>(MapShape.Center.Left.Left.Left.Left.Left.UpLeft.UpLeft.UpLeft.UpLeft);
            PlaceBuilding<Beacon>(MapShape.Center.Left.Left.Left.Left.Left.Left.UpLeft.UpLeft);
            PlaceBuilding<Tinkery>(MapShape.Center.GoDownLeft(4).Left);
            PlaceBuilding<ExplorerPlatform>(MapShape.Center.GoLeft(9));
            PlaceBuilding<Stockpile>(MapShape.Center.Left.UpLeft.Left.UpLeft);
            
            Position cropFarm = MapShape.Center.UpLeft.UpLeft.UpLeft.UpLeft.UpLeft.UpLeft;
            PlaceBuilding<CropFarm>(cropFarm);
            // The first crop farm is ringed with a field on every neighbouring position. The
            // second farm below gets only two fields.
            cropFarm.NeighbouringPositions.ForEach(position => PlaceBuilding<CropField>(position));

            Position cropFarm2 = MapShape.Center.UpLeft.UpLeft.UpLeft.UpRight.UpRight.UpRight.Right.Right;
            PlaceBuilding<CropFarm>(cropFarm2);
            PlaceBuilding<CropField>(cropFarm2.UpRight);
            PlaceBuilding<CropField>(cropFarm2.Right);

            PlaceBuilding<Granary>(MapShape.Center.Left.Left.DownLeft.DownLeft);
        }

        private void PlaceTents()
        {
            PlaceBuilding<Tent>(MapShape.Center.Left.Left.Left);
            PlaceBuilding<Tent>(MapShape.Center.Left.Left.Left.Left);
            PlaceBuilding<Tent>(MapShape.Center.UpRight.UpRight.UpRight);
            PlaceBuilding<Tent>(MapShape.Center.DownRight.DownRight.DownRight);
        }
        
        /// <summary>
        /// A single antelope herd is placed two steps right of the center.
        /// </summary>
        private void PlaceHerds()
        {
            Position antelopes = MapShape.Center.Right.Right;
            PlaceAntelopeHerd(antelopes, new HerdSize(10, 5, 5));
        }
    }
}
