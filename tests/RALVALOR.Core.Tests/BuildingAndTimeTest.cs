/*
 * Boots a game through the GameTest base and drives it by frames or ticks, resolving services from
 * the booted player to check the tick clock's pause and speed levels, building placement costs and
 * refusals, production and deductions over time, worker assignment, building upgrades and the
 * automatic play at the start of a run. The private helpers at the end all work on the same booted
 * Player. RunFrames and TicksIn step whole frames. HoverAllowedPosition searches outward from the
 * fire for a spot that the current placement accepts, so a placement must already be initiated.
 * Place combines Initiate, that search and Place, then looks up the new building. EnableCheats
 * replaces the global game settings, so its caller must restore them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceDeduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Time;
using UniRx;
using UnityEngine;
using Xunit;

namespace RALVALOR.Core.Tests
{
    // Time controls, placing buildings, work and production, building upgrades, AutoPlay.
    public class BuildingAndTimeTest : GameTest
    {
        // Time controls

        [Fact]
        public void TimeControls_PauseStopsTheTicks_ResumeGoesOn_HigherSpeedRunsMoreTicksInTheSameFrameTime()
        {
            var tick = Boot().Tick;
            // A fixed frame time of 0.1 s gives every frame the same time, so tick counts over 20
            // frames can be compared between speed levels.
            UnityEngine.Time.deltaTime = 0.1f;

            // The round is read after pausing, and 20 paused frames must leave it unchanged.
            tick.Pause();
            var pausedAt = tick.Round;
            RunFrames(20);
            Assert.True(tick.IsPaused);
            Assert.Equal(pausedAt, tick.Round);

            // While paused, PauseOrResume resumes at the current speed level, level 1 right after
            // boot.
            tick.PauseOrResume();
            Assert.False(tick.IsPaused);
            var ticksAtLevel1 = TicksIn(20);
            Assert.True(ticksAtLevel1 > 0);

            // One step up from level 1 gives level 2, and it must fit more ticks into the same 20
            // frames.
            tick.IncreaseSpeedLevel();
            Assert.Equal(2, tick.SpeedLevel);
            var ticksAtLevel2 = TicksIn(20);

            // Level 3 runs at time scale 4, and the assertion pins that value.
            tick.SetSpeedLevel(3);
            Assert.Equal(4, tick.TimeScale);
            var ticksAtLevel3 = TicksIn(20);

            // The counts must rise strictly from level to level; equal counts would mean a speed
            // level adds no ticks.
            Assert.True(ticksAtLevel1 < ticksAtLevel2 && ticksAtLevel2 < ticksAtLevel3,
                $"ticks in 20 frames: {ticksAtLevel1}, {ticksAtLevel2}, {ticksAtLevel3}");
        }

        [Fact]
        public void SpeedLevel_CheatOnlySpeedIsRefusedWithoutCheatsAndTakenWithThem_UnknownLevelRefused()
        {
            var tick = Boot().Tick;
            // Without cheats, level 3 is the highest level the tick accepts.
            tick.SetSpeedLevel(3);

            // Stepping above 3 and setting 4 are both refused, so the level stays 3.
            tick.IncreaseSpeedLevel();
            Assert.Equal(3, tick.SpeedLevel);
            tick.SetSpeedLevel(4);
            Assert.Equal(3, tick.SpeedLevel);
            // Levels 5 and 0 are unknown and are refused too, again leaving level 3.
            tick.SetSpeedLevel(5);
            tick.SetSpeedLevel(0);
            Assert.Equal(3, tick.SpeedLevel);

            // EnableCheats replaces GameSettings.Instance for the whole process; the finally block
            // restores it, even after a failed assertion, so later tests do not run with cheats.
            try
            {
                EnableCheats();
                tick.IncreaseSpeedLevel();
                // With cheats enabled, level 4 is taken and its time scale is 16, up from 4 at
                // level 3.
                Assert.Equal(4, tick.SpeedLevel);
                Assert.Equal(16, tick.TimeScale);
            }
            finally
            {
                GameSettings.ResetState();
            }
        }

        [Fact]
        public void Pause_ForcedPauseHoldsAgainstResumeUntilItIsLifted()
        {
            var player = Boot();
            var tick = player.Tick;

            // A forced pause carries a reason; the plain Resume and PauseOrResume calls that
            // follow must both be ignored while it holds.
            tick.ForcePause(ForcedPauseReason.CheatWindow);
            tick.Resume();
            tick.PauseOrResume();
            // The round is read after those resume attempts, so three frames that leave it
            // unchanged prove the pause held.
            var round = tick.Round;
            RunFrames(3);
            Assert.True(tick.IsPaused);
            Assert.Equal(round, tick.Round);

            // Lifting the pause with the same reason it was set with unpauses the tick.
            tick.ForceResume(ForcedPauseReason.CheatWindow);
            Assert.False(tick.IsPaused);
            player.RunFrame();
            // The assertion expects exactly one tick from the first frame after the forced pause
            // is lifted.
            Assert.Equal(round + 1, tick.Round);
        }

        // Placing buildings

        [Fact]
        public void PlaceBuilding_TakesItsCostFromTheQuadrantsAccount_PlaceAndContinue_Refund()
        {
            Boot();
            var placeBuildingService = Resolve<IPlaceBuildingService>();
            // The account of the center quadrant is the one that placement charges and refund pays
            // back.
            var account = Resolve<IResourceAccountService>().GetAccount(QuadrantId.Center);
            var costs = Resolve<IBuildingToPlaceService>().FindByType(BuildingType.Stockpile).Costs.Amount(ResourceType.Wood);
            var wood = account.Amount(ResourceType.Wood);
            // The stockpile's wood cost is pinned at 20, and the refund arithmetic below depends
            // on it.
            Assert.Equal(20, costs);

            // Initiate enters placement mode for a type; HoverAllowedPosition needs this so that
            // CanBePlacedAtHoveredPosition refers to a stockpile.
            placeBuildingService.Initiate(BuildingType.Stockpile);
            var position = HoverAllowedPosition();
            // PlaceAndContinue places the building and keeps placement mode on with the same type,
            // which the next two assertions check.
            placeBuildingService.PlaceAndContinue();

            var stockpile = Assert.Single(Resolve<IBuildingService>().GetBuildingsOfType<Stockpile>());
            Assert.Equal(position, stockpile.Center);
            Assert.Equal(wood - costs, account.Amount(ResourceType.Wood));
            Assert.True(placeBuildingService.PlacementOngoing);
            Assert.Equal(BuildingType.Stockpile, placeBuildingService.BuildingToPlace.Type);

            HoverAllowedPosition();
            // A plain Place ends placement mode after placing, unlike PlaceAndContinue.
            placeBuildingService.Place();
            Assert.Equal(2, Resolve<IBuildingService>().CountBuildingsOfType(BuildingType.Stockpile));
            Assert.Equal(wood - 2 * costs, account.Amount(ResourceType.Wood));
            Assert.False(placeBuildingService.PlacementOngoing);

            // A refund returns 33% of the cost: with a cost of 20 that is 6.6 wood, so starting
            // from w the account goes w − 40 + 6.6 = w − 33.4, compared to three decimals.
            placeBuildingService.Refund(stockpile);
            Assert.Equal(wood - 2 * costs + costs * 0.33f, account.Amount(ResourceType.Wood), 3);
        }

        [Fact]
        public void PlaceBuilding_RefusedWhileRequirementsLimitOrActAreNotMet()
        {
            Boot();
            var placeBuildingService = Resolve<IPlaceBuildingService>();
            var buildingToPlaceService = Resolve<IBuildingToPlaceService>();
            var buildingService = Resolve<IBuildingService>();
            var account = Resolve<IResourceAccountService>().Center;
            var wood = account.Amount(ResourceType.Wood);

            // Requirements: a granary needs a stockpile.
            Assert.False(buildingToPlaceService.FindByType(BuildingType.Granary).CanBePlaced);
            // A granary needs a stockpile, so Place is refused and charges nothing; Abort ends the
            // mode so that the Place helper can start a fresh placement.
            placeBuildingService.Initiate(BuildingType.Granary);
            HoverAllowedPosition();
            placeBuildingService.Place();
            Assert.Equal(0, buildingService.CountBuildingsOfType(BuildingType.Granary));
            Assert.Equal(wood, account.Amount(ResourceType.Wood));
            placeBuildingService.Abort();

            // Once a stockpile stands, the same granary becomes placeable.
            Place(BuildingType.Stockpile);
            Assert.True(buildingToPlaceService.FindByType(BuildingType.Granary).CanBePlaced);
            Place(BuildingType.Granary);
            Assert.Equal(1, buildingService.CountBuildingsOfType(BuildingType.Granary));

            // Limit: one explorer platform.
            Place(BuildingType.ExplorerPlatform);
            var explorerPlatform = buildingToPlaceService.FindByType(BuildingType.ExplorerPlatform);
            Assert.False(explorerPlatform.NotAtLimit);
            Assert.False(explorerPlatform.CanBePlaced);
            placeBuildingService.Initiate(BuildingType.ExplorerPlatform);
            HoverAllowedPosition();
            placeBuildingService.Place();
            Assert.Equal(1, buildingService.CountBuildingsOfType(BuildingType.ExplorerPlatform));
            placeBuildingService.Abort();

            // Act: the copper ore mine comes with act two.
            var copperOreMine = buildingToPlaceService.FindByType(BuildingType.CopperOreMine);
            Assert.Equal(Models.Acts.ActId.Two, copperOreMine.RequiresAct);
            Assert.False(copperOreMine.CanBePlaced);
            // No new position is hovered here; the act requirement alone refuses the mine,
            // wherever it would stand.
            placeBuildingService.Initiate(BuildingType.CopperOreMine);
            placeBuildingService.Place();
            Assert.Equal(0, buildingService.CountBuildingsOfType(BuildingType.CopperOreMine));
        }

        [Fact]
        public void PlaceBuilding_RefusedAtAForbiddenPositionOrWithoutTheResources_CostsNothing()
        {
            Boot();
            var placeBuildingService = Resolve<IPlaceBuildingService>();
            var positionService = Resolve<IPositionService>();
            var buildingService = Resolve<IBuildingService>();
            var account = Resolve<IResourceAccountService>().Center;
            var wood = account.Amount(ResourceType.Wood);

            placeBuildingService.Initiate(BuildingType.Stockpile);
            // The fire's own centre is taken, so the position is refused.
            positionService.Hover(Resolve<ITheFireService>().TheFire.Center);
            Assert.False(placeBuildingService.CanBePlacedAtHoveredPosition);
            // A refused Place leaves placement mode on, so the player can try another position;
            // Abort is what ends it.
            placeBuildingService.Place();
            Assert.Equal(0, buildingService.CountBuildingsOfType(BuildingType.Stockpile));
            Assert.True(placeBuildingService.PlacementOngoing);

            placeBuildingService.Abort();
            Assert.False(placeBuildingService.PlacementOngoing);
            Assert.Equal(wood, account.Amount(ResourceType.Wood));

            Place(BuildingType.Stockpile);
            // A stockpile placement is started only to find a spot that a stockpile accepts.
            // Switching to a stone pit and hovering that same spot shows that the spot is refused
            // for the stone pit.
            placeBuildingService.Initiate(BuildingType.Stockpile);
            var plainPosition = HoverAllowedPosition();
            placeBuildingService.Initiate(BuildingType.StonePit);
            positionService.Hover(plainPosition);
            Assert.False(placeBuildingService.CanBePlacedAtHoveredPosition);
            placeBuildingService.Place();
            Assert.Equal(0, buildingService.CountBuildingsOfType(BuildingType.StonePit));
            placeBuildingService.Abort();

            // This removal leaves exactly 10 wood, half the stockpile's cost of 20.
            account.Remove(ResourceType.Wood, account.Amount(ResourceType.Wood) - 10);
            placeBuildingService.Initiate(BuildingType.Stockpile);
            HoverAllowedPosition();
            // HasEnoughResourcesToPlace turns false while the position is still allowed, so the
            // refusal below comes from the resources alone.
            Assert.False(placeBuildingService.HasEnoughResourcesToPlace);
            placeBuildingService.Place();
            // The one stockpile counted is the one placed before; the refused attempt takes no
            // wood, and wood > 10 confirms that the removal really cut the stock.
            Assert.Equal(1, buildingService.CountBuildingsOfType(BuildingType.Stockpile));
            Assert.Equal(10, account.Amount(ResourceType.Wood));
            Assert.True(wood > 10);
        }

        // Work and production

        [Fact]
        public void Production_WorkersInTheirBuildingsRaiseWoodStoneAndFoodInTheAccount_LocalStoragesFillUpToCapacity()
        {
            var player = Boot();
            var account = Resolve<IResourceAccountService>().GetAccount(QuadrantId.Center);
            // Sums, per resource type, every positive amount that the account's OnChanged reports,
            // so withdrawals do not count against income.
            var income = new Dictionary<ResourceType, float>();
            account.OnChanged += (type, amount) =>
            {
                if (amount > 0)
                    income[type] = income.GetValueOrDefault(type) + amount;
            };

            Place(BuildingType.Stockpile);
            Place(BuildingType.Granary);
            // Each producer goes through the Place helper; the cast throws if a placed type does
            // not implement IWorkersBuilding.
            var producers = new[] { BuildingType.LumberCamp, BuildingType.StonePit, BuildingType.HuntersHall, BuildingType.CropFarm }
                .Select(Place)
                .Cast<IWorkersBuilding>()
                .ToList();
            // Placing a producer assigns at least one worker right away, before any tick runs.
            Assert.All(producers, building => Assert.True(building.Workers.Count > 0, $"{building.Type} has no worker"));

            var lumberCamp = (LumberCamp)producers[0];
            var mostWoodInTheCamp = 0f;
            var produced = new[] { ResourceType.Wood, ResourceType.Stone, ResourceType.Food };
            // Within a day every worker has had its night's sleep (the run starts at midnight) and has delivered. The
            // stockpile's worker may bring in another lumber camp's wood (AutoPlay places some) before this camp's first.
            for (var i = 0; i < Tick.TicksPerDay && !(produced.All(type => income.GetValueOrDefault(type) > 0) && mostWoodInTheCamp > 0); i++)
            {
                player.RunTicks(1);
                // The highest level is kept, not the last one, because the camp's wood is carried
                // away again once it is delivered.
                mostWoodInTheCamp = Math.Max(mostWoodInTheCamp, lumberCamp.LocalStorage.Amount(ResourceType.Wood));
            }

            Assert.True(income.GetValueOrDefault(ResourceType.Wood) > 0, "no wood came in");
            Assert.True(income.GetValueOrDefault(ResourceType.Stone) > 0, "no stone came in");
            Assert.True(income.GetValueOrDefault(ResourceType.Food) > 0, "no food came in");
            // The camp held at least one unit of wood and never more than its capacity.
            Assert.InRange(mostWoodInTheCamp, 1, lumberCamp.LocalStorage.Capacity);
        }

        [Fact]
        public void DeductionOverTime_TakesItsAmountTickByTick_NeverBelowZero_ThenEnds()
        {
            var player = Boot();
            var deductions = Resolve<IResourceDeductionOverTimeService>();
            var account = Resolve<IResourceAccountService>().Center;
            var stone = account.Amount(ResourceType.Stone);

            // Deducting 12 stone over 4 ticks takes 3 per tick, so 2 ticks take 6.
            deductions.AddDeduction(ResourceDeductionReason.LocustWave, QuadrantId.Center, ResourceType.Stone, 12, 4);
            player.RunTicks(2);
            Assert.Equal(stone - 6, account.Amount(ResourceType.Stone), 3);
            // Three more ticks make 5 in all; the fifth takes nothing because the 12 are used up,
            // and the finished deduction is removed from the service.
            player.RunTicks(3);
            Assert.Equal(stone - 12, account.Amount(ResourceType.Stone), 3);
            Assert.Empty(deductions.FindAll(QuadrantId.Center, ResourceType.Stone));

            // 100 over 2 ticks is 50 per tick; the stock left here is less than that, so the
            // account must stop at 0 rather than go negative.
            deductions.AddDeduction(ResourceDeductionReason.LocustWave, QuadrantId.Center, ResourceType.Stone, 100, 2);
            player.RunTicks(3);
            Assert.Equal(0, account.Amount(ResourceType.Stone));
        }

        [Fact]
        public void Workers_LeaveADeactivatedBuildingAndComeBackWhenItIsActiveAgain()
        {
            Boot();
            Place(BuildingType.Stockpile);
            var lumberCamp = (LumberCamp)Place(BuildingType.LumberCamp);
            // Placing the camp assigns one worker at once; setting Active then removes and
            // restores that worker at once, without a tick in between.
            Assert.Equal(1, lumberCamp.Workers.Count);

            lumberCamp.Active = false;
            Assert.Equal(0, lumberCamp.Workers.Count);

            lumberCamp.Active = true;
            Assert.Equal(1, lumberCamp.Workers.Count);
        }

        [Fact]
        public void Workers_OfACopperOreMineFreeTheOreTheyBeganToMineWhenTheMineIsDeactivated()
        {
            var player = Boot();
            // a worker on the ore (the way there may be blocked on some maps), out of the night horn's call to the light
            var copperTile = Resolve<ITileService>().GetTilesOfType<CopperOreTile>().First(tile => tile.QuadrantId == QuadrantId.Center);
            Resolve<INightHornService>().Toggle(NightHornMode.Manual);
            // Unconditional placement gets past the mine's act requirement. The mine stands on the
            // first neighbour of the ore tile that is not itself ore.
            var mine = Resolve<IBuildingService>().PlaceBuildingUnconditionally<CopperOreMine>(
                copperTile.NeighbouringTilesExclusive.First(tile => !(tile is CopperOreTile)).Position);
            // The worker is spawned on the ore tile itself, and full food and sleep needs (3, the
            // top of the needs' range) keep him from walking away to eat or rest.
            var worker = Resolve<IAgentService>().SpawnAgent(copperTile.Position);
            worker.Needs.Food.Set(3);
            worker.Needs.Sleep.Set(3);
            // The mine already has exactly one registered worker, and the spawned agent takes that
            // slot.
            worker.AssignAndReplaceBuilding(mine, mine.Workers.Registrants.Single(), AgentBuildingAssignmentType.Normal);
            var ore = copperTile.Resources.CopperOre;
            // At most 20 ticks pass until the ore is marked as being harvested by this worker.
            for (var i = 0; i < 20 && !ore.IsHarvestedBy(worker.Id); i++)
            {
                player.RunTicks(1);
            }
            Assert.True(ore.IsHarvestedBy(worker.Id), "the worker began to mine no ore");

            // Deactivating the mine and running one tick must clear the worker's claim on the ore.
            mine.Active = false;
            player.RunTicks(1);

            Assert.False(ore.IsHarvestedBy(worker.Id));
        }

        // Building upgrades

        [Fact]
        public void BuildingUpgrade_WhoseConditionsHoldUnlocksAndItsEffectApplies()
        {
            Boot();
            var upgradeService = Resolve<IBuildingUpgradeService>();
            var modifiers = Resolve<Modifiers>();
            var sharperAxes = Upgrade(BuildingUpgradeType.LumberCamp1SharperAxes);
            var unlocked = 0;
            // The counter shows that OnUpgradeUnlocked fires once per unlock.
            upgradeService.OnUpgradeUnlocked += () => unlocked++;
            // The multiplier is read before unlocking so that the effect can be checked as a
            // difference.
            var productionTime = modifiers.Buildings.LumberCamp.Task.ProductionTimeMultiplier;

            Assert.True(sharperAxes.CanBeUnlocked);
            sharperAxes.Unlock();

            Assert.True(sharperAxes.IsUnlocked);
            Assert.Equal(1, unlocked);
            // Sharper axes lower the lumber camp's production-time multiplier by 0.2, for example
            // from 1.0 to 0.8, compared to three decimals.
            Assert.Equal(productionTime - 0.2f, modifiers.Buildings.LumberCamp.Task.ProductionTimeMultiplier, 3);
        }

        [Fact]
        public void BuildingUpgrade_StaysLockedWhileItsTierRequiresOrResourcesFail_OrOnceFullyUnlocked()
        {
            Boot();
            var account = Resolve<IResourceAccountService>().Center;
            var sharperAxes = Upgrade(BuildingUpgradeType.LumberCamp1SharperAxes);
            var forestry = Upgrade(BuildingUpgradeType.LumberCamp2Forestry);

            // Tier two is not unlocked.
            Assert.False(forestry.TierFulfilled);
            Assert.False(forestry.CanBeUnlocked);
            // Unlocking while the conditions fail throws InvalidOperationException rather than
            // being ignored, and the upgrade stays locked.
            Assert.Throws<InvalidOperationException>(() => forestry.Unlock());
            Assert.False(forestry.IsUnlocked);

            // Requires: forestry needs sharper axes.
            Resolve<ITierService>().FindById(TierId.Tier2).Unlock();
            Assert.True(forestry.TierFulfilled);
            Assert.False(forestry.RequiresFulfilled);
            Assert.False(forestry.CanBeUnlocked);

            // Resources: sharper axes cost 40 wood.
            var wood = account.Amount(ResourceType.Wood);
            // This leaves 39 wood, one short of the 40 the upgrade costs; adding 1 makes it
            // exactly enough.
            account.Remove(ResourceType.Wood, wood - 39);
            Assert.False(sharperAxes.CanBeUnlocked);
            Assert.Throws<InvalidOperationException>(() => sharperAxes.Unlock());
            Assert.False(sharperAxes.IsUnlocked);
            account.Add(ResourceType.Wood, 1);
            Assert.True(sharperAxes.CanBeUnlocked);

            // Unlocking sharper axes fulfils forestry's requirement, and with tier 2 unlocked,
            // forestry becomes unlockable.
            sharperAxes.Unlock();
            Assert.True(forestry.RequiresFulfilled);
            Assert.True(forestry.CanBeUnlocked);

            // Unlockable once.
            Assert.True(sharperAxes.IsFullyUnlocked);
            Assert.False(sharperAxes.CanBeUnlocked);
            Assert.Throws<InvalidOperationException>(() => sharperAxes.Unlock());
            Assert.Equal(1, sharperAxes.TimesUnlocked);
        }

        // AutoPlay

        [Fact]
        public void AutoPlay_PlacesBuildingsInItsOrderAndAnswersShownEventsAfterTwoSeconds()
        {
            var player = Boot();
            var placed = new List<BuildingType>();
            // Nothing in this test places buildings, so every entry recorded by this subscription
            // comes from AutoPlay while the ticks run.
            Resolve<IBuildingService>().OnBuildingPlacedAsObservable().Subscribe(building => placed.Add(building.Type));

            var order = new[]
            {
                BuildingType.Stockpile, BuildingType.LumberCamp, BuildingType.LumberCamp, BuildingType.LumberCamp,
                BuildingType.LumberCamp, BuildingType.Granary, BuildingType.HuntersHall, BuildingType.Tent, BuildingType.Tent,
                BuildingType.LumberCamp, BuildingType.LumberCamp, BuildingType.StonePit, BuildingType.CropFarm
            };
            // The starting resources pay for all of them: on every map they stand within the first day.
            for (var i = 0; i < Tick.TicksPerDay && placed.Count < order.Length; i++)
            {
                player.RunTicks(1);
            }

            Assert.True(placed.Count >= order.Length, $"placed: {string.Join(", ", placed)}");
            // Only the first entries are compared with the order; anything AutoPlay places later
            // is allowed.
            Assert.Equal(order, placed.Take(order.Length));

            var eventService = Resolve<IEventService>();
            // The first regular event that has options is used, because AutoPlay can answer only
            // an event with options to choose from.
            var evt = eventService.Events.First(e => e.EventDefinition.Type == EventType.Regular && e.EventDefinition.AvailableOptions.Any());
            var answered = false;
            evt.OnOptionChosen += () => answered = true;
            eventService.ShowEvent(evt.EventDefinition.Id);
            // The answer must not have come after three frames, and it must have come after five.
            RunFrames(3);
            Assert.False(answered);
            RunFrames(2);
            Assert.True(answered);
            // WasShown records which option was chosen for the event, so one of its options must
            // be recorded.
            Assert.Contains(evt.EventDefinition.AvailableOptions, option => eventService.WasShown(evt.EventDefinition.Id, option));
        }

        /// <summary>
        /// Resolves from the booted Player, so it can be used only after Boot.
        /// </summary>
        private T Resolve<T>() => Player.Resolve<T>();

        private void RunFrames(int frames)
        {
            for (var i = 0; i < frames; i++)
            {
                Player.RunFrame();
            }
        }

        private int TicksIn(int frames)
        {
            var round = Player.Tick.Round;
            RunFrames(frames);
            // The number of rounds the tick advanced during the given frames.
            return Player.Tick.Round - round;
        }

        // Hovers the nearest position around the fire where the building to place may stand.
        private Position HoverAllowedPosition()
        {
            var placeBuildingService = Resolve<IPlaceBuildingService>();
            var positionService = Resolve<IPositionService>();
            var fire = Resolve<ITheFireService>().TheFire.Center;
            // Looks at positions within 15 of the fire but at least 3 away from it, nearest first;
            // the first one that the current placement accepts stays hovered and is returned, and
            // if none is found the method throws.
            foreach (var position in fire.WithinDistance(15).Where(position => fire.DistanceTo(position) >= 3).OrderBy(fire.DistanceTo))
            {
                positionService.Hover(position);
                if (placeBuildingService.CanBePlacedAtHoveredPosition)
                {
                    return position;
                }
            }

            throw new InvalidOperationException($"no position for {placeBuildingService.BuildingToPlace.Type}");
        }

        private IBuilding Place(BuildingType type)
        {
            var placeBuildingService = Resolve<IPlaceBuildingService>();
            placeBuildingService.Initiate(type);
            var position = HoverAllowedPosition();
            placeBuildingService.Place();
            // The new building is found by its type and the hovered centre. Single throws when the
            // placement was refused, so this helper is only for placements that must succeed.
            return Resolve<IBuildingService>().GetBuildingsOfType<IBuilding>().Single(building => building.Type == type && building.Center.Equals(position));
        }

        private IBuildingUpgrade Upgrade(BuildingUpgradeType type) =>
            Resolve<IBuildingUpgradeService>().Upgrades.Single(upgrade => upgrade.Definition.Type == type);

        // The settings asset with cheats enabled in its environment.
        private static void EnableCheats()
        {
            // Loads the GameSettings text asset as JSON, sets
            // gameSettings.development.cheatsEnabled to true, and overwrites a new
            // ScriptableGameSettings from that JSON with JsonUtility. Its settings become the
            // global GameSettings.Instance, which GameSettings.ResetState must restore afterwards.
            var json = JObject.Parse(UnityEngine.Resources.Load<TextAsset>("GameSettings").text);
            json["gameSettings"]["development"]["cheatsEnabled"] = true;
            var asset = ScriptableObject.CreateInstance<ScriptableGameSettings>();
            JsonUtility.FromJsonOverwrite(json.ToString(), asset);
            GameSettings.Instance = asset.GameSettings;
        }
    }
}
