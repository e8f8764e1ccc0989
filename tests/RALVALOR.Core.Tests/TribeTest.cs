/*
 * Boots games and drives them by ticks to check agents' needs, perks, insanity, opinions, fear,
 * interactions and death. It also checks the tribe's end-of-day growth, influence, panic and riot,
 * and how stability, tolerance and cohesion move. Further tests cover antelope herds with hunting,
 * and how a run is won or lost. Several tests set the clock with Tick.Initialize to one tick
 * before a day ends or the game is over, so that a single tick triggers that processing. Before
 * such a jump they wait with WaitUntilNoBuildingIsBeingPlaced until no placement is in progress.
 * RunUntil ticks until a condition holds or its tick budget is spent, then asserts the condition.
 * CaptureLog collects console output, and the run-end tests search it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.AgentBehaviour.StopAgentInteractions;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents.Needs;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Cohesion;
using RALVALOR.Core.Models.Death;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.StayOutOfWater;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Models.Tribe.Growth;
using RALVALOR.Core.Models.Tribe.InfluenceGain;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.UI;
using RALVALOR.Core.Util;
using RALVALOR.Player;
using Xunit;

namespace RALVALOR.Core.Tests
{
    // The agents' lives, the tribe, animals and game over.
    public class TribeTest : GameTest
    {
        // ---- agents' lives ----

        [Fact]
        public void AgentsNeedsFallOverTheTicksAndAreMetByEatingSleepingAndTalking()
        {
            var player = BootInDaylight();
            var agents = player.Resolve<IAgentService>();
            var center = player.Resolve<IResourceAccountService>().Center;
            // The first two alive agents are pushed to −3, the bottom of the needs' range, one in
            // food and one in sleep.
            var hungry = agents.AliveAgents[0];
            var tired = agents.AliveAgents[1];
            hungry.Needs.Food.Set(-3);
            tired.Needs.Sleep.Set(-3);
            // Spiritual values are stored per agent Id so that each agent's fall can be checked
            // separately.
            var spiritualAtStart = agents.AliveAgents.ToDictionary(agent => agent.Id, agent => agent.Needs.Spiritual.Value);
            var foodAtStart = center.Amount(ResourceType.Food);
            var interactions = new List<Tuple<Agent, Agent>>();
            player.Resolve<IAgentInteractionService>().OnAgentInteracted += pair => interactions.Add(pair);
            var hungryAte = false;
            var tiredSleptInATent = false;

            // 85 ticks pass the 80-tick spiritual interval exactly once. Each flag is ORed in, so
            // it holds if the behaviour was seen at any tick.
            for (var tick = 0; tick < 85; tick++)
            {
                player.RunTicks(1);
                hungryAte |= hungry.CurrentBehaviour == BehaviourType.Eat;
                // An agent sleeps in a tent when a tent's beds have him registered.
                tiredSleptInATent |= player.Resolve<IBuildingService>().GetBuildingsOfType<Tent>()
                    .Any(tent => tent.Beds.Registrants.Contains(tired));
            }

            Assert.True(hungryAte);
            Assert.True(hungry.Needs.Food.Value > -3);
            Assert.True(center.Amount(ResourceType.Food) < foodAtStart);
            Assert.True(tiredSleptInATent);
            Assert.True(tired.Needs.Sleep.Value > -3);
            Assert.NotEmpty(interactions);
            // nobody holds a ritual: the spiritual need of every agent fell at the balancing's interval (80 ticks)
            Assert.All(agents.AliveAgents, agent => Assert.Equal(spiritualAtStart[agent.Id] - 1, agent.Needs.Spiritual.Value));
        }

        [Fact]
        public void NeedsStayWithinMinusThreeAndThreeAndLowFoodGivesTheStarvationPerkUntilTheAgentHasEaten()
        {
            var player = Boot();
            var agent = player.Resolve<IAgentService>().AliveAgents[0];
            var perks = player.Resolve<IPerkService>();
            var lowNeedPerks = player.Resolve<LowNeedPerkService>();
            var modifiers = player.Resolve<Modifiers>();
            var interval = player.Resolve<Balancing>().Needs.Food.IncreaseIntervalInTicks;
            var food = agent.Needs.Food;

            // Set clamps to the range, so −5 becomes −3.
            food.Set(-5);
            Assert.Equal(-3, food.Value);
            // Ticking the need directly for two of its intervals cannot push it below −3.
            for (var i = 0; i < 2 * interval; i++) food.Tick(player.Tick);
            Assert.Equal(-3, food.Value);
            // Satisfy clamps at the top as well, so 10 points give 3.
            food.Satisfy(10);
            Assert.Equal(3, food.Value);

            // −2 is low enough for the LowFood perk to be checked for.
            food.Set(-2);

            // the perk is applied with its application probability on each check
            for (var check = 0; check < 300 && !perks.AgentHasPerk(agent.Id, PerkType.LowFood); check++)
            {
                lowNeedPerks.Update(agent);
            }

            Assert.True(perks.AgentHasPerk(agent.Id, PerkType.LowFood));
            // The starvation chance of 0.01 applies only inside this agent's modification context;
            // another agent reads 0.
            Assert.Equal(0.01f, StarvationChance(agent, modifiers), 5);
            var other = player.Resolve<IAgentService>().AliveAgents[1];
            Assert.Equal(0f, StarvationChance(other, modifiers));

            // At food 0, one update removes the perk, and the chance falls back to 0.
            agent.Needs.Food.Set(0);
            lowNeedPerks.Update(agent);

            Assert.False(perks.AgentHasPerk(agent.Id, PerkType.LowFood));
            Assert.Equal(0f, StarvationChance(agent, modifiers));
        }

        [Fact]
        public void SicknessPerkMakesOnlyItsAgentSpreadSicknessAndSleepMoreOften()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var modifiers = player.Resolve<Modifiers>();
            var sick = agents.AliveAgents[0];
            var healthy = agents.AliveAgents[1];

            // The perk is bound to one agent Id, so each value below is read inside an agent's
            // ModificationsContext, where the per-agent modifiers apply.
            player.Resolve<IPerkService>().Add(PerkType.Sick, sick.Id);

            var sickSpreading = 0f;
            sick.ModificationsContext.Run(() => sickSpreading = sick.SicknessSpreadingProbabilityOffset);
            Assert.Equal(0.1f, sickSpreading, 5);
            var healthySpreading = 0f;
            healthy.ModificationsContext.Run(() => healthySpreading = healthy.SicknessSpreadingProbabilityOffset);
            Assert.Equal(0f, healthySpreading);
            var sickSleepInterval = 0f;
            sick.ModificationsContext.Run(() => sickSleepInterval = modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalMultiplier);
            // An interval multiplier of 0.8 shortens the sleep need's interval, so the need falls
            // more often.
            Assert.Equal(0.8f, sickSleepInterval, 5);
            var sicknessDeathChance = 0f;
            sick.ModificationsContext.Run(() => sicknessDeathChance = modifiers.Agent.Disappearing.RandomSicknessDisappearingChance);
            Assert.Equal(0.01f, sicknessDeathChance, 5);
        }

        [Fact]
        public void AnInsaneAgentLeavesTheActiveAgentsAndCannotBeMadeInsaneTwice()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var agent = agents.AliveAgents[0];

            // The agent is moved among the service's lists on the next tick.
            agent.Insanity.MakeInsane();
            player.RunTicks(1);

            Assert.Contains(agent, agents.InsaneAgents);
            Assert.DoesNotContain(agent, agents.ActiveAgents);
            // An insane agent stays alive but leaves the active agents.
            Assert.Contains(agent, agents.AliveAgents);
            Assert.True(player.Resolve<IPerkService>().AgentHasPerk(agent.Id, PerkType.LowSpiritualInsane));
            Assert.Equal(1, player.Resolve<IAgentStatsService>().InsaneAgentsCount);
            // Assert.Throws matches the exact type, so a second MakeInsane throws a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => agent.Insanity.MakeInsane());
        }

        [Fact]
        public void OpinionsAndFearChangeByTheirRules()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var balancing = player.Resolve<Balancing>();
            var agent = agents.AliveAgents[0];
            var other = agents.AliveAgents[1];

            // Opinions are clamped to [−50, 50]: +80 gives 50, and −120 from 50 gives −70, clamped
            // to −50.
            agent.Opinions.ChangeOpinion(other.Id, 80);
            Assert.Equal(50, agent.Opinions.GetOpinion(other.Id));
            agent.Opinions.ChangeOpinion(other.Id, -120);
            Assert.Equal(-50, agent.Opinions.GetOpinion(other.Id));
            // An agent cannot hold an opinion of himself; trying throws ArgumentException.
            Assert.Throws<ArgumentException>(() => agent.Opinions.ChangeOpinion(agent.Id, 1));

            // fear changes each tick by the balancing's value for the light where the agent stands
            agent.Fear.SetValue(50);
            player.RunTicks(1);
            var light = player.Resolve<RALVALOR.Core.Models.Tiles.ITileService>().Get(agent.CurrentPosition).Lightable.LightIntensity;
            var changes = balancing.AgentFear.LightChangeValues;
            // Light intensities beyond the table use its last entry; with four entries, intensity
            // 6 reads index 3.
            var expected = changes[Math.Min(light, changes.Count - 1)];
            // Only a gain is scaled by the agent's fear gain multiplier; a loss is taken from the
            // table as it stands.
            if (expected > 0)
            {
                var multiplier = 1f;
                agent.ModificationsContext.Run(() => multiplier = player.Resolve<Modifiers>().Agent.Fear.FearGainMultiplier);
                expected *= multiplier;
            }
            Assert.Equal(expected, agent.Fear.Change, 5);
        }

        [Fact]
        public void InteractionsAreStoppedForInfluenceAndRefusedWithoutIt()
        {
            var player = BootInDaylight();
            var center = player.Resolve<IResourceAccountService>().Center;
            var stopInteractions = player.Resolve<IStopInteractionsService>();
            var perks = player.Resolve<IPerkService>();
            // At boot the center has no influence, which the later check of 0 after paying exactly
            // the cost confirms.
            var costs = stopInteractions.StopInteractions.InfluenceCosts;

            // refused without enough influence
            stopInteractions.RemoveInfluenceAndActivate();
            Assert.Equal(StopInteractionsStatus.Ready, stopInteractions.StopInteractions.Status);
            Assert.False(perks.IsActive(PerkType.StopInteractions));

            center.Add(ResourceType.Influence, costs);
            stopInteractions.RemoveInfluenceAndActivate();

            // Activating spends the whole cost, sets the status to Active and adds the
            // StopInteractions perk.
            Assert.Equal(0f, center.Amount(ResourceType.Influence));
            Assert.Equal(StopInteractionsStatus.Active, stopInteractions.StopInteractions.Status);
            Assert.True(perks.IsActive(PerkType.StopInteractions));
            var interactions = 0;
            player.Resolve<IAgentInteractionService>().OnAgentInteracted += _ => interactions++;
            // No interaction event may fire during 30 active ticks.
            player.RunTicks(30);
            Assert.Equal(0, interactions);

            // refused again while active
            center.Add(ResourceType.Influence, costs);
            // While active, a second activation is refused: the added influence stays, and the
            // perk is not added twice.
            stopInteractions.RemoveInfluenceAndActivate();
            Assert.Equal(costs, center.Amount(ResourceType.Influence));
            Assert.Equal(1, perks.Count(PerkType.StopInteractions));
        }

        [Fact]
        public void DeathKillsAnAgentWithItsReasonAndRefusesAnUnknownDeath()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var deathService = player.Resolve<IDeathService>();
            var agent = agents.AliveAgents[0];
            var deaths = new List<DeathType>();
            var disappearances = new List<DisappearingReason>();
            // The handlers ignore all arguments except the death type and the disappearance
            // reason.
            deathService.OnDeathAppeared += (type, _, _) => deaths.Add(type);
            agents.OnAgentDisappeared += (_, reason) => disappearances.Add(reason);

            deathService.Kill(agent, DeathType.Shadow);
            // The kill is recorded at once, but the agent moves to the disappeared list only on
            // the next tick.
            player.RunTicks(1);

            Assert.Equal(new[] { DeathType.Shadow }, deaths);
            Assert.Equal(new[] { DisappearingReason.ShadowDeath }, disappearances);
            Assert.DoesNotContain(agent, agents.AliveAgents);
            Assert.Contains(agent, agents.DisappearedAgents);
            // A death type with no defined member throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => deathService.Kill(agents.AliveAgents[0], (DeathType) 99));
        }

        [Fact]
        public void TheShadowDeathMultiplierOfActOneIgnoredDuringAnEclipseCountsAgainAfterIt()
        {
            var player = Boot();
            var perks = player.Resolve<IPerkService>();
            var shadowDeath = player.Resolve<Modifiers>().Death.ShadowDeath;
            // The act one perk, active from boot, sets the multiplier that is recorded here.
            Assert.True(perks.IsActive(PerkType.ActOne_ThroughDarknessAndFog));
            var actOne = shadowDeath.ProbabilityMultiplier;

            // During an eclipse, the act one multiplier is left out; removing the eclipse perk
            // restores it exactly.
            perks.Add(PerkType.EclipseDisaster);
            Assert.NotEqual(actOne, shadowDeath.ProbabilityMultiplier);
            perks.RemoveAll(PerkType.EclipseDisaster);

            Assert.Equal(actOne, shadowDeath.ProbabilityMultiplier);
        }

        [Fact]
        public void WeirdAgentsWithOnlyWaterAroundKeepBeingWeirdWithoutFailingWhileTheTribeStaysOutOfTheWater()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var tiles = player.Resolve<ITileService>();
            // Toggle switches on the rule that keeps the tribe out of water.
            player.Resolve<IStayOutOfWaterService>().Toggle();
            var weird = new List<Agent>();
            // dry tiles in the fire's light, away from buildings and each other, whose neighbours all take water
            foreach (var tile in player.Resolve<ITheFireService>().TheFire.Center.AtDistance(4).Where(tiles.Exists).Select(tiles.Get))
            {
                // Tiles with a building, or next to one, are skipped, and so are tiles closer than
                // 3 to an agent already spawned, so that the agents do not block each other.
                if (tile.Building.IsPresent || tile.NeighbouringTilesExclusive.Any(neighbour => neighbour.Building.IsPresent)
                    || weird.Any(agent => agent.CurrentPosition.DistanceTo(tile.Position) < 3))
                {
                    continue;
                }
                foreach (var neighbour in tile.NeighbouringTilesExclusive)
                {
                    // Water is raised on every neighbour, so the only way off the spawn tile leads
                    // through water.
                    neighbour.TileWater.Raise(player.Tick.Round);
                }
                var agent = agents.SpawnAgent(tile.Position);
                player.Resolve<IPerkService>().Add(PerkType.BeingWeird, agent.Id);
                weird.Add(agent);
            }

            // Forty ticks run with the console captured, so that any logged exception can be
            // found.
            var log = CaptureLog(() => player.RunTicks(40));

            // At least one spawn spot must have been found, or the checks below would pass on an
            // empty list.
            Assert.NotEmpty(weird);
            Assert.All(weird, agent => Assert.Equal(BehaviourType.BeingWeird, agent.CurrentBehaviour));
            Assert.DoesNotContain("[Exception]", log);
        }

        [Fact]
        public void TwoFillingCropsPerksBothAddToTheFoodNeedThatIsSatisfied()
        {
            var player = Boot();
            var perks = player.Resolve<IPerkService>();
            var food = player.Resolve<IAgentService>().AliveAgents[0].Needs.Food;
            food.Set(-3);

            perks.Add(PerkType.FillingCrops); // as the Filling Crops event's second option does, twice
            perks.Add(PerkType.FillingCrops);
            food.Satisfy(1);

            // With both perks, one point of satisfaction lifts food from −3 to 0, three points in
            // all.
            Assert.Equal(0, food.Value);
        }

        // ---- the tribe ----

        [Fact]
        public void AtTheEndOfTheDayTheTribeGrowsGainsInfluenceAndPanics()
        {
            var player = BootInDaylight();
            var agents = player.Resolve<IAgentService>();
            var growth = player.Resolve<ITribeGrowthService>();
            var center = player.Resolve<IResourceAccountService>().Center;
            var influenceGain = player.Resolve<IInfluenceGainService>().InfluenceGain;
            var perks = player.Resolve<IPerkService>();
            // Waits until the capacity covers the tribe, so the removal below leaves room for
            // exactly one newcomer.
            RunUntil(() => growth.AgentCapacity >= agents.AliveAgents.Count, 60);
            agents.AliveAgents[0].Disappear(DisappearingReason.Default);
            player.RunTicks(1);
            WaitUntilNoBuildingIsBeingPlaced();
            Assert.True(agents.AliveAgents.Count < growth.AgentCapacity);
            var shown = new List<IEvent>();
            player.Resolve<IEventService>().OnTriggered += shown.Add;
            var spawned = new List<Agent>();
            agents.OnAgentSpawned += spawned.Add;
            // Growth is set just below its maximum and panic just below its own, and every agent's
            // fear is at 100, so that the end of the day fills both.
            growth.Growth.Value.Value = growth.Growth.Value.MaxValue - 0.01f;
            foreach (var agent in agents.AliveAgents) agent.Fear.SetValue(100);
            var panic = player.Resolve<ITribePanicService>().Panic.Value;
            panic.Value = panic.MaxValue - 0.1f;
            var influence = center.Amount(ResourceType.Influence);

            // One tick before the end of the day, so that the next tick runs the daily growth,
            // influence and panic.
            player.Tick.Initialize(Tick.TicksPerDay - 1);
            player.RunTicks(1);

            var newcomer = Assert.Single(spawned);
            Assert.Contains(newcomer, agents.AliveAgents);
            // A completed growth spawns one agent and resets growth to its minimum, compared to
            // one decimal.
            Assert.Equal(growth.Growth.Value.MinValue, growth.Growth.Value.Value, 1);
            // The day's influence gain is credited exactly once.
            Assert.Equal(influence + influenceGain.Increase, center.Amount(ResourceType.Influence), 3);
            var panicEvent = Assert.Single(shown, evt => evt.EventDefinition.Type == EventType.Panic);
            Assert.Equal(panic.MinValue, panic.Value);

            // Choosing the panic event's first option adds both the panicking and the running-away
            // perks.
            panicEvent.ChooseOption(EventOption.One);

            Assert.True(perks.IsActive(PerkType.PanickingPerk));
            Assert.True(perks.IsActive(PerkType.RunningAwayPerk));
        }

        [Fact]
        public void TheTribeShrinksWhenItsGrowthEmptiesAndDoesNotGrowWhenItIsFull()
        {
            var player = BootInDaylight();
            var agents = player.Resolve<IAgentService>();
            var growth = player.Resolve<ITribeGrowthService>();
            RunUntil(() => growth.AgentCapacity >= agents.AliveAgents.Count, 60);
            player.RunTicks(1);
            // At capacity, growth changes by 0 per tick, so the tribe does not grow.
            Assert.Equal(0f, growth.Growth.Value.Change);

            agents.AliveAgents[0].Disappear(DisappearingReason.Default);
            player.RunTicks(1);
            var tribeSize = agents.AliveAgents.Count;
            var disappearances = new List<DisappearingReason>();
            agents.OnAgentDisappeared += (_, reason) => disappearances.Add(reason);
            // All four needs at −3 make the tribe discontent, which drives growth down.
            foreach (var agent in agents.AliveAgents)
            {
                agent.Needs.Food.Set(-3);
                agent.Needs.Sleep.Set(-3);
                agent.Needs.Social.Set(-3);
                agent.Needs.Spiritual.Set(-3);
            }
            growth.Growth.Value.Value = growth.Growth.Value.MinValue + 0.01f;

            // Emptied growth resets to its maximum, and on the next tick an agent leaves for
            // discontent.
            player.RunTicks(1);
            Assert.Equal(growth.Growth.Value.MaxValue, growth.Growth.Value.Value);
            player.RunTicks(1);

            Assert.Contains(DisappearingReason.Discontent, disappearances);
            Assert.True(agents.AliveAgents.Count < tribeSize);
        }

        [Fact]
        public void ARiotAtItsMaximumShowsTheRiotEventWhichCostsStability()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var stability = player.Resolve<IStabilityService>().Stability;
            WaitUntilNoBuildingIsBeingPlaced();
            var shown = new List<IEvent>();
            player.Resolve<IEventService>().OnTriggered += shown.Add;
            // Food and social at −3 make the tribe discontent, and riot is set just below its
            // maximum, so that the end of the day fills it.
            foreach (var agent in agents.AliveAgents)
            {
                agent.Needs.Food.Set(-3);
                agent.Needs.Social.Set(-3);
            }
            var riot = player.Resolve<ITribeRiotService>().Riot.Value;
            riot.Value = riot.MaxValue - 0.1f;
            var stabilityBefore = stability.Value;

            player.Tick.Initialize(Tick.TicksPerDay - 1);
            player.RunTicks(1);

            var riotEvent = Assert.Single(shown, evt => evt.EventDefinition.Type == EventType.Riot);
            Assert.Equal(riot.MinValue, riot.Value);
            // Choosing the riot event's first option adds the rioting perk and costs one point of
            // stability.
            riotEvent.ChooseOption(EventOption.One);
            Assert.True(player.Resolve<IPerkService>().IsActive(PerkType.RiotingPerk));
            Assert.Equal(stabilityBefore - 1, stability.Value);
        }

        [Fact]
        public void DiscontentStabilityToleranceAndCohesionMoveByTheirRules()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var agent = agents.AliveAgents[0];
            var stability = player.Resolve<IStabilityService>().Stability;
            var tolerance = player.Resolve<IToleranceService>().Tolerance;
            var tribeDiscontent = player.Resolve<ITribeDiscontentService>().Discontent;
            var tribeFear = player.Resolve<ITribeFearService>().Fear;
            var cohesion = player.Resolve<ICohesionService>();
            // One tick computes every agent's discontent and fear before they are recorded.
            player.RunTicks(1);
            var discontent = agent.Discontent.Value;
            var fear = agent.Fear.Value;

            // raising them takes the center's influence (the tribe window pays it)
            Assert.False(stability.CanBeIncremented);
            Assert.False(tolerance.CanBeIncremented);
            // The larger of the two costs is added, and both values must then count as raisable.
            player.Resolve<IResourceAccountService>().Center.Add(ResourceType.Influence, Math.Max(stability.ChangeCosts, tolerance.ChangeCosts));
            Assert.True(stability.CanBeIncremented);
            Assert.True(tolerance.CanBeIncremented);
            stability.Increment();
            tolerance.Increment();
            agent.Discontent.CalculateDiscontent();
            agent.Fear.CalculateFear();

            // After both steps, the recalculated discontent and fear are each 10 lower, floored at
            // 0: 4 becomes 0, and 25 becomes 15.
            Assert.Equal(Math.Max(discontent - 10, 0), agent.Discontent.Value, 3);
            Assert.Equal(Math.Max(fear - 10, 0), agent.Fear.Value, 3);
            stability.Set(5);
            // Set clamps stability to its top of 3.
            Assert.Equal(3, stability.Value);

            player.RunTicks(1);

            // The tribe's discontent and fear are the averages over the active agents after a
            // tick.
            Assert.Equal(agents.ActiveAgents.Average(a => a.Discontent.Value), tribeDiscontent.Discontent, 3);
            Assert.Equal(agents.ActiveAgents.Average(a => a.Fear.Value), tribeFear.Fear, 3);
            var balancing = player.Resolve<Balancing>().Cohesion;
            // The threshold rounds half to even: base 10 + fear 2.5 × multiplier 1 = 12.5, which
            // gives 12. Cohesion is the threshold minus the alive agents, clamped to the
            // balancing's range.
            var threshold = (int) Math.Round(balancing.ThresholdBaseValue + tribeFear.Fear * balancing.FearEffectMultiplier,
                MidpointRounding.ToEven);
            Assert.Equal(threshold, cohesion.Threshold);
            Assert.Equal(Math.Clamp(threshold - agents.AliveAgents.Count, balancing.MinCohesion, balancing.MaxCohesion),
                cohesion.Cohesion);
        }

        // ---- animals ----

        [Fact]
        public void AnAntelopeHerdSpawnsGrowsMovesAndIsHuntedForMeat()
        {
            var (player, huntersHall, hunter, center) = BootWithAHunterAndALitHerdCenter();
            var animals = player.Resolve<IAnimalService>();

            // This herd starts with five members, which the next assertion checks.
            var herd = animals.SpawnAntelopeHerd(center, new HerdSize(10, 5, 3));

            Assert.Contains(herd, animals.Herds);
            Assert.Equal(5, herd.Members.Count);
            Assert.All(herd.Members, antelope => Assert.True(herd.IsWithingRadius(antelope.CurrentPosition)));
            // Start positions are kept by Id, so that movement can be detected later.
            var positions = herd.Members.ToDictionary(antelope => antelope.Id, antelope => antelope.CurrentPosition);
            hunter.Needs.Food.Set(3);
            hunter.Needs.Sleep.Set(3);
            var born = 0;
            // Only antelopes born into this herd are counted.
            animals.OnAnimalSpawned += animal => born += animal is Antelope antelope && antelope.Herd == herd ? 1 : 0;
            var herdHunted = false;
            var meatArrived = false;

            // At most 120 ticks, stopping early once a hunt, meat and a birth have all been seen.
            for (var tick = 0; tick < 120 && !(herdHunted && meatArrived && born > 0); tick++)
            {
                player.RunTicks(1);
                // a member's death sends the herd fleeing (the hunter hunts the nearest animal in reach: on some maps
                // one of the map's herds grazes there too)
                herdHunted |= animals.Herds.Any(hunted => hunted.FlightDestination != null);
                // Meat counts once it is in the hall's storage or still in the hunter's bag.
                meatArrived |= huntersHall.MeatStorage.Amount(ResourceType.Meat) > 0
                               || hunter.Bag.Amount(ResourceType.Meat) > 0;
            }

            Assert.True(born > 0);
            // At least one of the original members has moved; TryGetValue skips newborns, which
            // have no start position.
            Assert.Contains(herd.Members, antelope => positions.TryGetValue(antelope.Id, out var start) && !Equals(start, antelope.CurrentPosition));
            Assert.True(herdHunted);
            Assert.True(meatArrived);
        }

        [Fact]
        public void AHunterFreesTheMeatThatHeBeganToCutWhenHisHallIsDeactivated()
        {
            var (player, huntersHall, hunter, center) = BootWithAHunterAndALitHerdCenter();
            var animals = player.Resolve<IAnimalService>();
            hunter.Needs.Food.Set(3);
            hunter.Needs.Sleep.Set(3);
            // A one-member herd is spawned, and its member is hunted until dead, so the hunter
            // finds a carcass.
            var prey = animals.SpawnAntelopeHerd(center, new HerdSize(10, 1, 3)).Members[0];
            while (!prey.IsDead)
            {
                prey.Hunt(1);
            }
            // Cutting is true while any animal's meat is claimed by the hunter.
            bool Cutting() => animals.Animals.Any(animal => animal.Meat.IsHarvestedBy(hunter.Id));
            RunUntil(Cutting, 120);

            // Deactivating the hall and running one tick must release his claim on the meat.
            huntersHall.Active = false;
            player.RunTicks(1);

            Assert.False(Cutting());
        }

        // The night horn is on from the start: the tribe, the hunter too, stays in the light, so the hunter reaches only
        // the animals there. The herd centre is by the fire, where all of a herd's radius is lit.
        private (GamePlayer, HuntersHall, Agent, Position) BootWithAHunterAndALitHerdCenter()
        {
            var player = BootInDaylight();
            var buildings = player.Resolve<IBuildingService>();
            // Waits up to 60 ticks for a hunters' hall with a worker; this helper places none
            // itself.
            RunUntil(() => buildings.GetBuildingsOfType<HuntersHall>().Any(hall => hall.Workers.Count > 0), 60);
            var huntersHall = buildings.GetBuildingsOfType<HuntersHall>().First();
            var tiles = player.Resolve<ITileService>();
            // The first position at distance 3 from the fire whose whole radius-3 area exists and
            // is lit by the fire; First throws if there is none.
            var center = player.Resolve<ITheFireService>().TheFire.Center.AtDistance(3).First(position =>
                position.WithinDistance(3).All(tile => tiles.Exists(tile) && tiles.Get(tile).Lightable.FireLightIntensity > 0));
            // The hall's first registered worker is returned as the hunter.
            return (player, huntersHall, huntersHall.Workers.Registrants.First(), center);
        }

        [Fact]
        public void AHerdGrowsByItsBalancingUpToItsCapacityAndFleesFromAKill()
        {
            var player = Boot();
            var animals = player.Resolve<IAnimalService>();
            var balancing = player.Resolve<Balancing>().Animals.AntelopeHerd;
            // far from the fire, out of the hunters' reach
            var fire = player.Resolve<IBuildingService>().GetBuildingsOfType<TheFire>().First().Center;
            // The existing herd centre farthest from the fire is used.
            var center = animals.Herds.Select(other => other.HerdCenter).OrderByDescending(fire.DistanceTo).First();
            var herd = animals.SpawnAntelopeHerd(center, new HerdSize(3, 2, 4));

            // The calculator gives the number of ticks until a herd of 2 gains a member, under the
            // balancing's growth range.
            var ticksUntilNextSpawn = HerdGrowthCalculator.TicksUntilNextSpawn(2, balancing.MinimumGrowthInTicks,
                balancing.MaximumGrowthInTicks, 3);
            // One tick short the herd still has 2 members; on the next tick it has 3.
            player.RunTicks(ticksUntilNextSpawn - 1);
            Assert.Equal(2, herd.Members.Count);
            player.RunTicks(1);
            Assert.Equal(3, herd.Members.Count);
            // Even after more than the maximum growth time, the herd stays at 3, its capacity.
            player.RunTicks(balancing.MaximumGrowthInTicks + 1);
            Assert.Equal(3, herd.Members.Count);

            var prey = herd.Members[0];
            // A single Hunt(1) kills this prey, and the kill sends the herd toward a flight
            // destination away from the body.
            prey.Hunt(1);

            Assert.True(prey.IsDead);
            Assert.NotNull(herd.FlightDestination);
            Assert.True(herd.FlightDestination.DistanceTo(prey.CurrentPosition) > 0);
            // This set of arguments is refused with ArgumentException rather than answered with a
            // tick count.
            Assert.Throws<ArgumentException>(() => HerdGrowthCalculator.TicksUntilNextSpawn(4, 1, 2, 3));
        }

        // ---- game over ----

        [Fact]
        public void RunIsWonAtTheGameOverTickShowingTheResultWindowDeletingTheSaveGameAndSendingTheEndRunEvent()
        {
            var player = Boot();
            // Saving first lets the test see the save game deleted when the run ends.
            player.Save();
            var saveGames = player.Resolve<ISaveGameService>();
            Assert.Equal(SaveGameStatus.Exists, saveGames.Status.Value);
            var gameOverTick = GameSettings.GetGameOverInTicks(player.Resolve<Balancing>());
            var game = player.Resolve<IGameService>();

            WaitUntilNoBuildingIsBeingPlaced();
            // One tick before the game-over tick, so that the next tick ends the run.
            player.Tick.Initialize(gameOverTick - 1);
            Assert.Equal(GameStatus.Ongoing, game.GameStatus);
            // The tick ends the run, and the frame lets its effects show; both run with the
            // console captured, so the logged run-end event can be checked.
            var log = CaptureLog(() =>
            {
                player.RunTicks(1);
                player.RunFrame();
            });

            Assert.Equal(GameStatus.Over, game.GameStatus);
            Assert.Equal(SuccessStatus.Won, game.SuccessStatus);
            Assert.True(player.Resolve<IUIElementService>().IsVisible(UIElementId.ResultWindow));
            Assert.Equal(SaveGameStatus.DoesNotExist, saveGames.Status.Value);
            // The RunEnded event is written to the console as JSON, including its status.
            Assert.Contains("RunEnded", log);
            Assert.Contains("\"Status\":\"Won\"", log);
        }

        [Fact]
        public void RunIsLostWhenNoSaneAgentIsLeft()
        {
            var player = Boot();
            var agents = player.Resolve<IAgentService>();
            var game = player.Resolve<IGameService>();
            var lastAgent = agents.AliveAgents.Last();
            // ToList copies the agents first, because Disappear changes AliveAgents while they are
            // being removed.
            foreach (var agent in agents.AliveAgents.Where(agent => agent != lastAgent).ToList())
            {
                agent.Disappear(DisappearingReason.Default);
            }
            player.RunTicks(1);
            // One sane agent is enough to keep the run going.
            Assert.Equal(GameStatus.Ongoing, game.GameStatus);
            WaitUntilNoBuildingIsBeingPlaced();

            var log = CaptureLog(() =>
            {
                // Making the last sane agent insane must end the run as lost within the next tick
                // and frame.
                lastAgent.Insanity.MakeInsane();
                player.RunTicks(1);
                player.RunFrame();
            });

            Assert.Equal(GameStatus.Over, game.GameStatus);
            Assert.Equal(SuccessStatus.Lost, game.SuccessStatus);
            Assert.True(player.Resolve<IUIElementService>().IsVisible(UIElementId.ResultWindow));
            Assert.Contains("\"Status\":\"Lost\"", log);
        }

        // The run starts at midnight; agents away from the fire's light may die a shadow death at night.
        private GamePlayer BootInDaylight()
        {
            var player = Boot();
            // The clock jumps to the start-of-day hour, converted to ticks.
            player.Tick.Initialize(Tick.StartOfDayHour * Tick.TicksPerHour);
            return player;
        }

        private void RunUntil(Func<bool> condition, int maxTicks)
        {
            for (var tick = 0; tick < maxTicks && !condition(); tick++)
            {
                Player.RunTicks(1);
            }
            // The final assertion makes a spent tick budget fail the test instead of letting it go
            // on.
            Assert.True(condition());
        }

        private void WaitUntilNoBuildingIsBeingPlaced()
        {
            var placeBuildingService = Player.Resolve<IPlaceBuildingService>();
            // Gives any ongoing placement up to 10 ticks to end, so that a clock jump does not
            // happen in the middle of one.
            RunUntil(() => !placeBuildingService.PlacementOngoing, 10);
        }

        private static float StarvationChance(Agent agent, Modifiers modifiers)
        {
            var chance = 0f;
            // The chance is read inside the agent's modification context, where perks bound to
            // that agent apply.
            agent.ModificationsContext.Run(() => chance = modifiers.Agent.Disappearing.RandomStarvationDisappearingChance);
            return chance;
        }

        private static string CaptureLog(Action action)
        {
            var console = Console.Out;
            var errors = Console.Error;
            var log = new StringWriter();
            // Output and error go to one writer, so that exceptions and events land in the same
            // text.
            Console.SetOut(log);
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                // Both streams are restored in finally, even when the action throws.
                Console.SetOut(console);
                Console.SetError(errors);
            }
            return log.ToString();
        }
    }
}
