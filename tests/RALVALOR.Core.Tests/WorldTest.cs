/*
 * Integration tests that boot a game through GameTest, resolve services from the player's
 * container and drive the simulation either by calling services directly or by moving the tick
 * counter and running ticks. Most tests follow one pattern: Boot, resolve with Get, place
 * buildings unconditionally at offsets from the map's centre, then call PlayFrom with the round
 * just before the moment under test, so that one tick crosses it. The map-generation tests instead
 * build a separate Main scene for each call through Generate, read their result from that scene's
 * container and dispose it afterwards. Modifier values such as fear offset and retreat-to-light
 * score are read inside an agent's ModificationsContext.Run, so they are taken in that agent's
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Installers;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Death;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Disasters.Definitions;
using RALVALOR.Core.Models.Disasters.Definitions.Flood;
using RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages;
using RALVALOR.Core.Models.Disasters.Definitions.Locust;
using RALVALOR.Core.Models.Disasters.Definitions.Plague;
using RALVALOR.Core.Models.GlobalFireControl;
using RALVALOR.Core.Models.GlobalShouldKillLocustHivesControl;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.StayOutOfWater;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Timeline;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;
using UnityEngine;
using Xunit;
using Zenject;

namespace RALVALOR.Core.Tests
{
    // Medicine, disasters, monument, night horn and fire, map and tiles, acts and timeline.
    public class WorldTest : GameTest
    {
        /// <summary>
        /// Shorthand for resolving from the booted player's container; every test calls Boot before
        /// its first Get.
        /// </summary>
        private T Get<T>() => Player.Resolve<T>();

        /// <summary>
        /// Recomputed from the map shape on each access. Placements use offsets from it, such as
        /// Center.GoRight(4) for a stockpile and Center.GoLeft(4) for a spirit lodge.
        /// </summary>
        private Position Center => Get<IMapShapeService>().Shape.Center;

        // Sets the round as a save game's restore does, then plays the given ticks.
        private void PlayFrom(int round, int ticks)
        {
            Player.Tick.Initialize(round);
            // Callers pass the round just before the moment they check and a single tick, for
            // example GetStartAtTick(ActId.Two) - 1 with 1, so the asserted state is the state
            // right after that moment is crossed.
            Player.RunTicks(ticks);
        }

        [Fact]
        public void MedicineFromAFarmIsSplitInTheSpiritLodgeAndTheTribeConsumesItsShare()
        {
            Boot();
            var buildings = Get<IBuildingService>();
            var stockpile = buildings.PlaceBuildingUnconditionally<Stockpile>(Center.GoRight(4));
            var lodge = buildings.PlaceBuildingUnconditionally<SpiritLodge>(Center.GoLeft(4));
            var green = lodge.MedicineDistributions.GetDistribution(MedicineConsumptionType.Green);
            // This ratio decides how farmed green medicine is split between ritual storage and
            // consumption storage in the lodge.
            green.StorageForRitualRatio = 0.25f;
            var agent = Get<IAgentService>().ActiveAgents.First();
            // Captured before any medicine is consumed, so that the later assertion can show that
            // consumption lowered the agent's fear offset.
            var fearOffsetBefore = FearOffset(agent);

            // With the ratio at 0.25, delivering 8 gives 8 × 0.25 = 2 to ritual storage and 8 − 2
            // = 6 to consumption; the centre quadrant's account also reads 2.
            stockpile.DeliverFromFarm(ResourceType.GreenMedicine, 8);

            Assert.Equal(2f, green.StorageForRitual);
            Assert.Equal(2f, Get<IResourceAccountService>().GetAccount(QuadrantId.Center).Amount(ResourceType.GreenMedicine));
            Assert.Equal(6f, green.StorageForConsumption);
            // Two ticks from round 98 are enough for the tribe to use up the consumption share: it
            // drops to 0 and all 6 count as consumed in the current period.
            PlayFrom(98, 2);
            // The agent count is read after playing, because the per-agent figure is compared
            // against 6 divided by this count.
            var agents = Get<IAgentService>().ActiveAgents.Count();
            Assert.Equal(6f, green.ConsumedAmountInCurrentPeriod);
            // Compared to four decimal places, because the share per agent comes from a float
            // division.
            Assert.Equal(6f / agents, green.ConsumedAmountInCurrentPeriodPerAgent, 4);
            Assert.Equal(0f, green.StorageForConsumption);
            Assert.True(FearOffset(agent) < fearOffsetBefore);
            Assert.True(Get<IMedicineCollectionService>().GetCollection(QuadrantId.Center).Contains(MedicineType.Green));
        }

        /// <summary>
        /// The lambda assigns to the local variable, so the value read inside the agent's
        /// modification context is still available after Run returns.
        /// </summary>
        private float FearOffset(Agent agent)
        {
            var offset = 0f;
            agent.ModificationsContext.Run(() => offset = Get<Modifiers>().Agent.Fear.FearOffset);
            return offset;
        }

        /// <summary>
        /// Unlike the first test, no lodge splits the delivery, so all 3 units appear in the centre
        /// quadrant's account.
        /// </summary>
        [Fact]
        public void WithoutASpiritLodgeFarmedMedicineGoesToTheQuadrantsAccount()
        {
            Boot();
            var stockpile = Get<IBuildingService>().PlaceBuildingUnconditionally<Stockpile>(Center.GoRight(4));

            stockpile.DeliverFromFarm(ResourceType.RedMedicine, 3);

            Assert.Equal(3f, Get<IResourceAccountService>().GetAccount(QuadrantId.Center).Amount(ResourceType.RedMedicine));
        }

        [Fact]
        public void FloodLocustAndPlagueComeByTheScheduleAndItsStages()
        {
            Boot();
            var disasters = Get<IDisasterService>();
            var weather = Get<IWeatherService>();
            var perks = Get<IPerkService>();
            // DisasterStartTicks holds (type, start tick) pairs. Sorting by Item2 checks the order
            // in which the schedule starts disasters, not the order in which the entries are
            // stored.
            Assert.Equal(new[] { DisasterType.Eclipse, DisasterType.Flood, DisasterType.Locust, DisasterType.Plague, DisasterType.SecondEclipse, DisasterType.Cataclysm },
                disasters.DisasterStartTicks.OrderBy(start => start.Item2).Select(start => start.Item1));

            PlayFrom(4799, 1);
            Assert.Equal(WeatherType.LightRain, weather.Current);
            PlayFrom(5279, 1);
            Assert.Equal(DisasterType.Flood, disasters.CurrentDisaster.Value);
            Assert.Equal(1, disasters.CurrentStage.Value.Definition.Stage);
            Assert.Equal(WeatherType.HeavyRain, weather.Current);
            var tiles = Get<ITileService>().Tiles;
            // Between a fifth and a third of all tiles must be wet, using integer division. With
            // 1000 tiles the accepted range is 200 to 333.
            Assert.InRange(tiles.Count(tile => tile.TileWater.WaterLevel != WaterLevel.None), tiles.Count / 5, tiles.Count / 3);

            PlayFrom(10079, 1);
            Assert.Equal(DisasterType.Locust, disasters.CurrentDisaster.Value);
            Assert.Equal(WeatherType.Locust, weather.Current);
            // The locust disaster spawns its hives when it starts. After the later jump, none
            // remain and the wave perk from the balancing is active.
            Assert.Equal(10, Get<ILocustHiveService>().HiveCount);
            PlayFrom(11039, 1);
            Assert.Equal(0, Get<ILocustHiveService>().HiveCount);
            Assert.True(perks.IsActive(Get<Balancing>().Disasters.WavePerk));

            PlayFrom(14879, 1);
            var alive = Get<IAgentService>().AliveAgents;
            Assert.Equal(DisasterType.Plague, disasters.CurrentDisaster.Value);
            // the plague makes its share of the tribe sick with one perk; the sick may pass it on when they interact
            var plague = perks.FindAllByType(PerkType.Sick).OrderBy(perk => perk.Id).First();
            // The plague's share is rounded up: with 25 living agents, Math.Ceiling(2.5) gives 3
            // restricted agents.
            Assert.Equal((int)Math.Ceiling(alive.Count * 0.1), plague.AgentIdRestrictions.Count);
            PlayFrom(16319, 1);
            // After the plague, no disaster is current and no living agent still has the Sick
            // perk.
            Assert.False(disasters.CurrentDisaster.IsPresent);
            Assert.DoesNotContain(Get<IAgentService>().AliveAgents, agent => perks.AgentHasPerk(agent.Id, PerkType.Sick));
        }

        [Fact]
        public void AStageWithoutDurationIsHandledInTheTickOfTheStageAfterIt()
        {
            Boot();
            // A service is built by hand around this single flood entry, so only its two
            // overwritten stages take part. The first stage has a duration of 0.
            var flood = new FloodDisasterScheduleEntry(120, 3720);
            flood.Stages[0] = new RaiseWaterLevelsFloodDisasterStageDefinition(1, 0, 0.25f);
            flood.Stages[1] = new RaiseWaterLevelsFloodDisasterStageDefinition(2, 1920, 0.2f);
            var disasters = new DisasterService(new DisasterDefinitions(new List<DisasterScheduleEntry> { flood }), Get<ITickService>(),
                Get<IFloodDisasterService>(), Get<ILocustDisasterService>(), Get<IPlagueDisasterService>());
            var stages = new List<int>();
            disasters.OnDisasterStageChangedHandler += stage => stages.Add(stage.Definition.Stage);

            // Initialize runs before the first Tick, as the service expects. One tick at 120 then
            // reports stage 1 and stage 2 in that order, so a zero-length stage still raises its
            // change event but the service ends on stage 2.
            disasters.Initialize();
            disasters.Tick(new Tick(120));

            Assert.Equal(new[] { 1, 2 }, stages);
            Assert.Equal(2, disasters.CurrentStage.Value.Definition.Stage);
        }

        [Fact]
        public void AFloodOnTheGeneratedMapLeavesDryTilesAndTheTribeStaysOutOfTheWater()
        {
            Boot();
            var agents = Get<IAgentService>();
            var tiles = Get<ITileService>();
            // The drowning check runs once per this many ticks. The loop below asserts just before
            // the next check falls due.
            var checkInterval = Get<IDeathService>().WaterDeathCheckIntervalInTicks;
            var flood = Get<DisasterDefinitions>().Schedule.OfType<FloodDisasterScheduleEntry>().First();
            var round = flood.StartAtTick;
            Get<IStayOutOfWaterService>().Toggle(); // the player keeps the tribe out of the water, as its button does
            // An agent in the water that the toggle moves out: one whose behaviour getting out of the water may
            // interrupt (not one that is insane, weird or away with a caravan).
            bool LeftInTheWater(Agent agent) => tiles.Get(agent.CurrentPosition).TileWater.WaterLevel != WaterLevel.None
                                                && !agent.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.GettingOutOfWater);
            // Only the first three stages are visited; each iteration jumps to the tick before the
            // stage begins.
            foreach (var stage in flood.Stages.Take(3))
            {
                PlayFrom(round - 1, 1);
                // The water rises at the stage's start, under agents too, in a tick of the drowning check (the stages
                // start at whole days): an agent that it reaches may drown then. Before the next check all have got out.
                Player.RunTicks(checkInterval - 1);
                Assert.DoesNotContain(agents.AliveAgents, LeftInTheWater);
                // Advancing by the stage's duration points the next iteration at the next stage's
                // start, which assumes the stages follow each other without gaps.
                round += stage.Duration;
            }
            // After 240 more ticks the flood is still in its third stage, yet some tiles are dry
            // and living agents remain.
            Player.RunTicks(240);

            Assert.Equal(3, Get<IDisasterService>().CurrentStage.Value.Definition.Stage);
            Assert.Contains(tiles.Tiles, tile => tile.TileWater.WaterLevel == WaterLevel.None);
            Assert.DoesNotContain(agents.AliveAgents, LeftInTheWater);
            Assert.NotEmpty(agents.AliveAgents);
        }

        [Fact]
        public void TheGeneratedMapHasRocksToadPondsRuinsWithRelicsDecorationsAndHerdsWithinTheirCapacity()
        {
            Boot();
            var tiles = Get<ITileService>();
            Assert.NotEmpty(tiles.GetTilesOfType<RockTile>());
            Assert.NotEmpty(tiles.GetTilesOfType<ToadPondTile>());
            Assert.Contains(tiles.GetTilesOfType<RuinTile>(), ruin => ruin.Resources.Relic.Count > 0);
            Assert.NotEmpty(Get<IDecorationService>().GetDecorations());
            Assert.NotEmpty(Get<IAnimalService>().Herds);
            // Each herd's initial size must be at least 1 and at most its capacity, both
            // inclusive.
            Assert.All(Get<IAnimalService>().Herds.Select(herd => herd.ToDto().Size), size => Assert.InRange(size.InitialSize, 1, size.Capacity));
        }

        [Fact]
        public void LocustHivesAreSpawnedClearedAndTheKillControlReachesNewBuildings()
        {
            Boot();
            var hives = Get<ILocustHiveService>();
            var control = Get<IGlobalShouldKillLocustHivesControlService>();

            hives.SpawnHives(3, QuadrantId.Center);
            Assert.Equal(3, hives.HiveCount);
            // Every spawned hive's centre must map to the quadrant it was spawned for.
            Assert.All(hives.Hives, hive => Assert.Equal(QuadrantId.Center, Get<IMapShapeService>().Shape.GetQuadrantId(hive.Center)));

            var hall = Get<IBuildingService>().PlaceBuildingUnconditionally<HuntersHall>(Center.GoRight(5));
            // The global control starts Off, and a newly placed hunters' hall follows it.
            Assert.Equal(GlobalShouldKillLocustHivesControlStatus.Off, control.Status);
            Assert.False(hall.ShouldKillLocustHives);
            // Toggling updates the hall that already exists, and a hall placed while the control
            // is On starts with the flag set. A second toggle clears the flag again.
            control.Toggle();
            Assert.Equal(GlobalShouldKillLocustHivesControlStatus.On, control.Status);
            Assert.True(hall.ShouldKillLocustHives);
            Assert.True(Get<IBuildingService>().PlaceBuildingUnconditionally<HuntersHall>(Center.GoLeft(5)).ShouldKillLocustHives);
            control.Toggle();
            Assert.False(hall.ShouldKillLocustHives);

            // Clearing removes every hive, whichever quadrant it was spawned in.
            hives.ClearAllHives();
            Assert.Equal(0, hives.HiveCount);
        }

        [Fact]
        public void TheScheduledCataclysmCreatesTheMonumentItsAltarIsBuiltAndAVictimSacrificed()
        {
            Boot();
            var monuments = Get<IMonumentService>();
            Get<IBuildingService>().PlaceBuildingUnconditionally<Stockpile>(Center.GoRight(4));
            Get<IBuildingService>().PlaceBuildingUnconditionally<Granary>(Center.GoLeft(4));
            // One tick before the cataclysm has no monument; the next jump creates it together
            // with the disaster.
            PlayFrom(18718, 1);
            Assert.False(monuments.Monument.IsPresent);
            PlayFrom(18719, 1);

            Assert.Equal(DisasterType.Cataclysm, Get<IDisasterService>().CurrentDisaster.Value);
            var monument = monuments.Monument.Value;
            var district = monument.Districts.All.First();
            // Delivering the maximum a district accepts fills its progress to 1. Any further
            // delivery throws.
            district.DeliverResource(district.MaxAvailableResourcesToDeliver);
            Assert.Equal(1f, district.Progress);
            Assert.Throws<InvalidOperationException>(() => district.DeliverResource(1));
            Assert.False(monument.Altar.IsBuilt);
            // ForceBuild builds the altar at once, without deliveries.
            monument.Altar.ForceBuild();
            Assert.True(monument.Altar.IsBuilt);

            var sacrifice = monument.Sacrifice;
            // Starting before a victim is picked and taken to the altar throws, so the required
            // order is PickRandomVictim, TakeVictimToAltar, StartSacrifice.
            Assert.Throws<InvalidOperationException>(() => sacrifice.StartSacrifice());
            sacrifice.PickRandomVictim();
            var victim = sacrifice.Victim;
            Assert.True(Get<IPerkService>().AgentHasPerk(victim.Id, PerkType.MonumentSacrifice));
            sacrifice.TakeVictimToAltar();
            sacrifice.StartSacrifice();
            // One tick more than the sacrifice duration makes sure the sacrifice has fully run its
            // course.
            Player.RunTicks(Get<Balancing>().Monument.SacrificeDurationInTicks + 1);

            // Any other active agent will do, because the aftermath perk is checked on someone who
            // is not the victim.
            var other = Get<IAgentService>().ActiveAgents.First(agent => agent.Id != victim.Id);
            Assert.True(Get<IPerkService>().AgentHasPerk(other.Id, PerkType.MonumentAgentSacrificedPerk));
        }

        [Fact]
        public void NightHornCallsAgentsToTheLightTheFireLightsItsAreaAndTheSunFollowsTheDay()
        {
            Boot();
            var horn = Get<INightHornService>();
            var perks = Get<IPerkService>();
            var agent = Get<IAgentService>().ActiveAgents.First();
            var sun = Get<ISunlightService>();
            // The game boots at night with zero sunlight and the horn already active, which gives
            // agents a positive retreat-to-light score.
            Assert.Equal(TimeOfDay.Night, sun.TimeOfDay);
            Assert.Equal(0, sun.LightIntensity);
            Assert.Equal(NightHornStatus.Active, horn.Status);
            Assert.True(RetreatToLightScore(agent) > 0);

            // A manual toggle switches the horn off, removes its perk and drops the score to 0. A
            // manual Activate brings the perk back.
            horn.Toggle(NightHornMode.Manual);
            Assert.Equal(NightHornStatus.Inactive, horn.Status);
            Assert.False(perks.IsActive(PerkType.NightHorn));
            Assert.Equal(0, RetreatToLightScore(agent));
            horn.Activate(NightHornMode.Manual);
            Assert.True(perks.IsActive(PerkType.NightHorn));

            var automation = Get<INightHornAutomationService>();
            automation.Enabled = true;
            // With automation on, the jump ends on the first tick of the automation's end hour,
            // which switches the horn off.
            PlayFrom(Tick.TicksPerHour * automation.EndHour - 1, 1);
            Assert.Equal(NightHornStatus.Inactive, horn.Status);

            var fire = Get<IGlobalFireControlService>();
            var light = Get<ILightService>();
            Assert.Equal(GlobalFireControlStatus.On, fire.Status);
            Assert.True(light.GetLightAt(Center.GoRight(3)) > 0);
            Assert.Contains(light.FindBuildingsLightEmittingOn(Center.GoRight(3)), pair => pair.Key is TheFire);
            fire.Toggle();
            // A tick runs after the toggle before the light check, and after it no building lights
            // the tile, not even the fire.
            Player.RunTicks(1);
            Assert.Equal(GlobalFireControlStatus.Off, fire.Status);
            Assert.Empty(light.FindBuildingsLightEmittingOn(Center.GoRight(3)));

            var water = Get<IStayOutOfWaterService>();
            water.Toggle();
            Assert.Equal(StayOutOfWaterStatus.Active, water.Status);
            Assert.True(perks.IsActive(water.PerkType));

            // The earlier jump to the automation's end hour left the sun at dawn with some light.
            // Jumping to the start-of-day hour then makes it day.
            Assert.Equal(TimeOfDay.Dawn, sun.TimeOfDay);
            Assert.True(sun.LightIntensity > 0);
            PlayFrom(Tick.TicksPerHour * Tick.StartOfDayHour, 1);
            Assert.Equal(TimeOfDay.Day, sun.TimeOfDay);
        }

        /// <summary>
        /// Each read first advances the game by one tick, so every call also moves time forward.
        /// </summary>
        private int RetreatToLightScore(Agent agent)
        {
            Player.RunTicks(1);
            var score = 0;
            agent.ModificationsContext.Run(() => score = Get<Modifiers>().Agent.Behaviour.RetreatToLightScoreOffset);
            return score;
        }

        [Fact]
        public void EachMapTypeGeneratesAMapAndTheSameSeedGivesTheSameMap()
        {
            Boot();
            // Every MapType value is generated with seed 7 and must produce tiles. A second run of
            // GeneratedMap with the same seed must give an equal dictionary.
            var generated = Enum.GetValues<MapType>().ToDictionary(type => type, type => Generate(type, 7, Tiles));
            Assert.All(generated.Values, tiles => Assert.NotEmpty(tiles));
            Assert.Equal(generated[MapType.GeneratedMap], Generate(MapType.GeneratedMap, 7, Tiles));
        }

        [Fact]
        public void EachHerdOfAQuadrantIsPlacedWhereNoOtherHerdIs()
        {
            Boot();
            // six herds of the centre quadrant, each drawn among the six places next to the quadrant's centre
            var herd = "{\"distanceFromCenterCondition\": true, \"minDistance\": 1, \"maxDistance\": 1}";
            // Builds an antelopeHerds array that holds six copies of the single-herd condition, at
            // exactly distance 1 from the centre.
            var herds = $"{{\"antelopeHerds\": [{string.Join(", ", Enumerable.Repeat(herd, 6))}]}}";

            // The setUp callback overwrites the centre quadrant's resources before generation. The
            // result keeps only the herd centres found at distance 1 from the map's centre.
            var nextToTheCentre = Generate(MapType.GeneratedMap, 7,
                container => container.Resolve<IAnimalService>().Herds.Select(placed => Position.Of(placed.ToDto().Center))
                    .Where(center => center.DistanceTo(container.Resolve<IMapShapeService>().Shape.Center) == 1).ToList(),
                container => JsonUtility.FromJsonOverwrite(herds, container.Resolve<MapGeneratorParameter>().CenterQuadrantResources));

            // Six distinct positions among these centres means no two herds share a place.
            Assert.Equal(6, nextToTheCentre.Distinct().Count());
        }

        /// <summary>
        /// Position → (type, style, total resource count) is the fingerprint compared to judge
        /// whether two generated maps are the same.
        /// </summary>
        private static IDictionary<Position, (TileType, TileStyle, int)> Tiles(DiContainer container) =>
            container.Resolve<ITileService>().Tiles
                .ToDictionary(tile => tile.Position, tile => (tile.Type, tile.Style, tile.Resources.TotalResourceCount));

        // A Main scene of its own, from the game's installer, where MapTypeFactory makes the map of the given type
        // (with the map generator's parameters set up as given).
        private static T Generate<T>(MapType type, int seed, Func<DiContainer, T> result, Action<DiContainer> setUp = null)
        {
            var scene = new GameObject("Main");
            var context = scene.AddComponent<SceneContext>();
            context.Installers.Add(scene.AddComponent<MainSceneInstaller>());
            // Run builds the scene's container from the installer, so services can be resolved
            // from it after this line.
            context.Run();
            try
            {
                // The map type is written into MapConfiguration as its integer value through a
                // JSON overwrite, leaving its other fields as they are.
                JsonUtility.FromJsonOverwrite($"{{\"mapType\":{(int)type}}}", context.Container.Resolve<MapConfiguration>());
                setUp?.Invoke(context.Container);
                // Seeding Unity's random generator right before the factory runs is what lets the
                // same seed give the same map.
                UnityEngine.Random.InitState(seed);
                // The result is read only after this line returns.
                context.Container.Instantiate<MapTypeFactory>().Create().StartAsync().IterateAll();
                return result(context.Container);
            }
            finally
            {
                // The finally block disposes the context and destroys the scene even if setUp,
                // generation or result throws.
                context.Dispose();
                UnityEngine.Object.Destroy(scene);
            }
        }

        [Fact]
        public void TileResourcesGrowAndAreUsedUpAndTilesAreExplored()
        {
            Boot();
            var tiles = Get<ITileService>();
            var mushrooms = tiles.GetTilesOfType<MushroomSwampTile>().Select(tile => tile.Resources.Mushrooms).ToList();
            foreach (var swamp in mushrooms)
            {
                // Harvesting 1 from every swamp returns exactly 1 each time; the remaining total
                // is kept to show regrowth later.
                swamp.BeginHarvesting(1, 1);
                Assert.Equal(1, swamp.EndHarvesting(1));
            }
            var left = mushrooms.Sum(swamp => swamp.Count);
            var rocks = tiles.GetTilesOfType<RockTile>().First().Resources.Rocks;
            // Beginning a harvest of the full count empties the rock tile, and it stays empty
            // after the 20 ticks below, unlike the mushrooms.
            rocks.BeginHarvesting(1, rocks.Count);
            rocks.EndHarvesting(1);
            Assert.True(rocks.IsEmpty);
            var decorations = Get<IDecorationService>();
            decorations.AddDecoration(DecorationType.Mushrooms01, Center.GoLeft(7));
            Assert.True(decorations.TryGetDecoration(Center.GoLeft(7), out _));
            // Placing a tent on a decorated tile removes the decoration, as checked after the
            // ticks run.
            Get<IBuildingService>().PlaceBuildingUnconditionally<Tent>(Center.GoLeft(7));
            Player.RunTicks(20);
            Assert.True(mushrooms.Sum(swamp => swamp.Count) > left);
            Assert.True(rocks.IsEmpty);
            Assert.False(decorations.TryGetDecoration(Center.GoLeft(7), out _));

            var exploration = Get<ITileExplorationService>();
            // A hidden position next to explored or visible land is explored. After one tick it is
            // no longer hidden.
            var hidden = exploration.HiddenPositionsNextToExploredOrVisible.First();
            exploration.Explore(hidden);
            Player.RunTicks(1);
            Assert.DoesNotContain(hidden, exploration.HiddenPositions);

            var weather = Get<IWeatherService>();
            // Weather can be started directly with an intensity, and stopping it returns the
            // current weather to None.
            weather.Start(WeatherType.HeavyRain, intensity: 3);
            Assert.Equal(WeatherType.HeavyRain, weather.Current);
            weather.Stop();
            Assert.Equal(WeatherType.None, weather.Current);
        }

        [Fact]
        public void ActsAdvanceByTheirTicksTheTimelineShowsDisastersAndTiersUnlockInOrder()
        {
            Boot();
            var acts = Get<IActService>();
            var perks = Get<IPerkService>();
            Assert.Equal(ActId.One, acts.CurrentAct.Id);

            PlayFrom(acts.GetStartAtTick(ActId.Two) - 1, 1);
            Assert.Equal(ActId.Two, acts.CurrentAct.Id);
            Assert.All(acts.CurrentAct.Definition.Perks, perk => Assert.True(perks.IsActive(perk)));

            IList<TimelineDay> days = null;
            // The subscription keeps the latest list of days, so days holds the timeline as it
            // stands after the jump below.
            Get<ITimelineService>().Days.Subscribe(value => days = value);
            PlayFrom(4799, 1);
            Assert.Contains(days.SelectMany(day => day.Entries), entry => entry.Special.IsPresent && entry.Special.Value == TimelineDayEntrySpecial.FloodDisaster);

            var tiers = Get<ITierService>();
            var tier2 = tiers.FindById(TierId.Tier2);
            var tier3 = tiers.FindById(TierId.Tier3);
            Assert.Equal(new HashSet<TierId> { TierId.Tier1 }, tiers.UnlockedTierIds);
            Assert.False(tier2.CanBeUnlocked);
            // 300 influence makes tier 2 unlockable. Tier 3 becomes unlockable only once tier 2 is
            // unlocked, so tiers unlock in order.
            Get<IResourceAccountService>().Center.Add(ResourceType.Influence, 300);
            Assert.True(tier2.CanBeUnlocked);
            Assert.False(tier3.CanBeUnlocked);
            tier2.Unlock();
            Assert.True(tier3.CanBeUnlocked);
        }
    }
}
