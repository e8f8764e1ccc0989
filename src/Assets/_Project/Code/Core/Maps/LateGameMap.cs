/*
 * Sets up a map in an advanced state. After the base map's own setup, it sets the tick counter to
 * a later round and unlocks higher tiers, a set of building upgrades and some spiritual-upgrade
 * progress. It also adds a fixed layout of buildings placed by offsets from the map centre, and
 * spreads agents up to six steps from the centre instead of next to the fire. The whole setup
 * completes within the enumerator's first step.
 */
using System.Collections;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Maps
{
    using Models.Buildings.Types;
    using Models.Agents;
    using Models.Maps;
    using Models.Tiles;

    /// <summary>
    ///     A map that creates the state of the game as if the player had already some progress.
    ///     For debugging purposes only.
    /// </summary>
    public class LateGameMap : GameplayMap
    {
        [Inject] private ISpiritualUpgradesService _spiritualUpgradesService = default!;
        [Inject] private ITickService _tickService = null!;

        [Inject]
        public LateGameMap(
            MapConfiguration mapConfiguration,
            Balancing balancing,
            ITileService tileService,
            IAgentService agentService,
            IMapShapeService mapShapeService
        )
            : base(mapConfiguration, balancing, tileService, agentService, mapShapeService)
        {
        }

        protected override IEnumerator CreateInitialStateAsync()
        {
            // The base setup is run to the end through IterateAll, so it, the tick initialization
            // and the unlocks all happen on the first MoveNext, and the sequence then ends without
            // yielding.
            base.CreateInitialStateAsync().IterateAll();
            _tickService.Tick.Initialize(round: 13920);
            UnlockTiersAndUpgrades();
            yield break;
        }

        protected override void PlaceBuildings()
        {
            // The base buildings come first. Every position below is derived from MapShape.Center
            // through chained direction steps, so the layout moves with the centre.
            base.PlaceBuildings();
            PlaceBuilding<Stockpile>(MapShape.Center.GoLeft(4));
            PlaceBuilding<Granary>(MapShape.Center.GoRight(3));

            PlaceBuilding<Tent>(MapShape.Center.UpLeft.UpRight.UpRight);
            PlaceBuilding<Tent>(MapShape.Center.GoUpRight(3));
            PlaceBuilding<Tent>(MapShape.Center.GoUpLeft(2).UpRight);
            PlaceBuilding<Tent>(MapShape.Center.GoUpLeft(3).UpRight.Right);
            PlaceBuilding<Tent>(MapShape.Center.GoUpLeft(3).UpRight.Right.Right);
            PlaceBuilding<Tent>(MapShape.Center.GoRight(5));
            PlaceBuilding<Tent>(MapShape.Center.GoRight(5).UpRight);
            PlaceBuilding<Tent>(MapShape.Center.GoRight(6));

            PlaceBuilding<LumberCamp>(MapShape.Center.GoDownLeft(4).GoDownRight(3));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoDownLeft(4));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoDownLeft(8));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoLeft(9));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoUpRight(8));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoUpLeft(10));
            PlaceBuilding<LumberCamp>(MapShape.Center.GoUpLeft(7).GoLeft(2));

            PlaceBuilding<HuntersHall>(MapShape.Center.GoRight(6).GoUpRight(4));
            PlaceBuilding<HuntersHall>(MapShape.Center.GoRight(10));
            PlaceBuilding<HuntersHall>(MapShape.Center.GoRight(6).GoDownLeft(2));

            // Each crop farm gets a CropField on every neighbouring position; the first farm also
            // gets six further fields reached by two steps from the farm.
            Position cropFarmPosition1 = MapShape.Center.GoDownRight(4);
            PlaceBuilding<CropFarm>(cropFarmPosition1);
            foreach (Position neighbour in cropFarmPosition1.NeighbouringPositions)
            {
                PlaceBuilding<CropField>(neighbour);
            }

            PlaceBuilding<CropField>(cropFarmPosition1.DownLeft.Left);
            PlaceBuilding<CropField>(cropFarmPosition1.DownLeft.DownLeft);
            PlaceBuilding<CropField>(cropFarmPosition1.DownLeft.DownRight);
            PlaceBuilding<CropField>(cropFarmPosition1.DownRight.DownRight);
            PlaceBuilding<CropField>(cropFarmPosition1.DownRight.Right);
            PlaceBuilding<CropField>(cropFarmPosition1.Right.Right);

            Position cropFarmPosition2 = MapShape.Center.GoUpRight(4).GoUpLeft(3);
            PlaceBuilding<CropFarm>(cropFarmPosition2);
            foreach (Position neighbour in cropFarmPosition2.NeighbouringPositions)
            {
                PlaceBuilding<CropField>(neighbour);
            }

            PlaceBuilding<StonePit>(MapShape.Center.GoLeft(5).GoUpLeft(4));
            PlaceBuilding<StonePit>(MapShape.Center.GoLeft(3).GoUpLeft(4));

            // These positions lie farther out than the rest of the layout, and each one is
            // explored immediately before its building is placed.
            TileExplorationService.Explore(MapShape.Center.GoLeft(5).GoUpLeft(12));
            PlaceBuilding<Beacon>(MapShape.Center.GoLeft(5).GoUpLeft(12));

            TileExplorationService.Explore(MapShape.Center.GoLeft(5).GoUpLeft(10));
            PlaceBuilding<HuntersHall>(MapShape.Center.GoLeft(5).GoUpLeft(10));
            TileExplorationService.Explore(MapShape.Center.GoLeft(5).GoUpLeft(10).Left);
            PlaceBuilding<LumberCamp>(MapShape.Center.GoLeft(5).GoUpLeft(10).Left);

            TileExplorationService.Explore(MapShape.Center.GoRight(12).UpRight);
            PlaceBuilding<Beacon>(MapShape.Center.GoRight(12).UpRight);

            PlaceBuilding<RedMedicineFarm>(MapShape.Center.GoLeft(6).GoDownLeft(3));
            PlaceBuilding<RedMedicineFarm>(MapShape.Center.GoLeft(6).GoDownLeft(3).Left);

            PlaceBuilding<GreenMedicineFarm>(MapShape.Center.GoUpLeft(6));
            PlaceBuilding<YellowMedicineFarm>(MapShape.Center.GoRight(4).GoDownRight(4));
            PlaceBuilding<YellowMedicineFarm>(MapShape.Center.GoRight(4).GoDownRight(6));

            PlaceBuilding<SpiritLodge>(MapShape.Center.GoUpRight(4).GoRight(1));
            PlaceBuilding<Tinkery>(MapShape.Center.GoLeft(2).GoDownLeft(2));
            PlaceBuilding<Tinkery>(MapShape.Center.GoLeft(2).GoDownLeft(2).Left);

            PlaceBuilding<ExplorerPlatform>(MapShape.Center.GoLeft(7).GoUpLeft(3));
            PlaceBuilding<ExplorerPlatform>(MapShape.Center.GoUpRight(10));
        }

        private void UnlockTiersAndUpgrades()
        {
            TierService.FindById(TierId.Tier2).Unlock();
            TierService.FindById(TierId.Tier3).Unlock();
            UnlockUpgrade(BuildingUpgradeType.MedicineFarm1QuickGrowth);
            UnlockUpgrade(BuildingUpgradeType.ExplorerPlatform1ChargingTheShadows);
            UnlockUpgrade(BuildingUpgradeType.ExplorerPlatform1ChargingTheShadows);
            UnlockUpgrade(BuildingUpgradeType.LumberCamp1SharperAxes);
            UnlockUpgrade(BuildingUpgradeType.Tinkery1PairTinkering);
            UnlockUpgrade(BuildingUpgradeType.Beacon2EconomicalFlame);
            UnlockUpgrade(BuildingUpgradeType.Beacon2EconomicalFlame);
            UnlockUpgrade(BuildingUpgradeType.CropFarm2Range);
            UnlockUpgrade(BuildingUpgradeType.ExplorerPlatform2LastingTorches);
            UnlockUpgrade(BuildingUpgradeType.TheFire2BrighterFire);
            UnlockUpgrade(BuildingUpgradeType.StonePit2Crowbars);
            UnlockUpgrade(BuildingUpgradeType.Beacon3BrighterBeacon);

            // IncrementProgress adds to whatever progress the two trees already hold rather than
            // setting it.
            _spiritualUpgradesService.IncrementProgress(SpiritualUpgradeTreeType.Green, 327f);
            _spiritualUpgradesService.IncrementProgress(SpiritualUpgradeTreeType.Yellow, 183f);
        }

        /// <summary>
        /// Finds the first upgrade whose definition has the given type; if there is none, ?. turns
        /// the call into a no-op. skipCanBeUnlockedCheck: true unlocks it without the usual
        /// can-be-unlocked check, so the list above need not follow whatever order that check would
        /// demand.
        /// </summary>
        private void UnlockUpgrade(BuildingUpgradeType type)
        {
            Models.BuildingUpgrades.IBuildingUpgrade? upgrade =
                BuildingUpgradeService.Upgrades.FirstOrDefault(upgrade => upgrade.Definition.Type == type);
            upgrade?.Unlock(skipCanBeUnlockedCheck: true);
        }

        /// <summary>
        /// With radius 6, the first pool in PlaceAgents is every position within six steps except
        /// the centre, which spreads agents over the area where the buildings above stand.
        /// </summary>
        protected override int DistanceFromFireToPlaceAgents => 6;
    }
}
