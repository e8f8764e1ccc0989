/*
 * Plays a booted game through journeys from an explorer platform, outpost caravans and trade
 * routes, the green spiritual upgrade tree with Twice Born, rituals and eclipse rituals, and faith
 * factions with their religious schism. The helpers stand in for the game's views: they place
 * buildings by hovering candidate positions, drag resources into a journey inventory, focus where
 * the camera is sent and answer shown events. Each test boots, resolves services from the player
 * and advances the world with single or counted ticks, often waiting for a state with a capped
 * loop that fails the test when the cap runs out. Answer relies on the _shownEvent field, which
 * only a handler installed by RecordShownEvents fills, so a test must call RecordShownEvents
 * before its first Answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Camera;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Philosophies;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Quadrants.Focusing;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Xunit;

namespace RALVALOR.Core.Tests
{
    // Journeys, caravans, trade routes and outposts, spiritual upgrades, rituals, factions.
    public class ExpeditionsTest : GameTest
    {
        /// <summary>
        /// Resolved again on each access, so it always reads the account service's current Center
        /// account.
        /// </summary>
        private IHistoryResourceStorage Center => Player.Resolve<IResourceAccountService>().Center;

        /// <summary>
        /// ToList takes a snapshot on each access, so indexes into a list held by a test stay fixed
        /// even when agents later die or are spawned.
        /// </summary>
        private List<Agent> Agents => Player.Resolve<IAgentService>().AliveAgents.ToList();

        // Places a building as the placement view does: initiated, hovered nearest to the given position (the fire by
        // default) where it can be placed, and placed.
        private T Place<T>(BuildingType type, Position near = null) where T : IBuilding
        {
            var placeService = Player.Resolve<IPlaceBuildingService>();
            var positionService = Player.Resolve<IPositionService>();
            near ??= Player.Resolve<ITheFireService>().TheFire.Center;
            placeService.Initiate(type);
            // Candidates lie within distance 8 of near, nearest first, so the first position that
            // allows placement is the closest one the rules accept.
            foreach (var position in near.WithinDistance(8).OrderBy(position => near.DistanceTo(position)))
            {
                positionService.Hover(position);
                if (placeService.CanBePlaced)
                {
                    placeService.Place();
                    // Single fails the test unless exactly one building of type T has the hovered
                    // position as its center.
                    return Player.Resolve<IBuildingService>().GetBuildingsOfType<T>().Single(building => building.Center.Equals(position));
                }
            }

            // No candidate within distance 8 allowed placement, so the placement begun by Initiate
            // is aborted before the exception.
            placeService.Abort();
            throw new InvalidOperationException($"{type} cannot be placed near {near}");
        }

        #region Journeys

        private static IJourneyInventorySlotIdentifier Slot(ResourceType type) => new JourneyResourceInventorySlotIdentifier(type);

        // What the loadout view does when resources are dragged from the tribe's account into the journey's inventory:
        // what fits in moves.
        private static void Load(IJourney journey, ResourceType type, int amount)
        {
            // Add returns the amount that did not fit, and only the rest leaves the account:
            // adding 10 with room for 7 gives notAdded 3, so 7 are removed.
            var notAdded = journey.Inventory.Add(Slot(type), amount);
            journey.CenterAccountInventory.Remove(Slot(type), amount - notAdded);
        }

        private IJourneyEvent NextEvent(IJourney journey)
        {
            // The step is forced and one tick runs, so the event it produced is the newest in
            // journey.Events.
            Player.Resolve<IJourneyService>().ForceNextStep();
            Player.RunTicks(1);
            return journey.Events.Last();
        }

        /// <summary>
        /// Options are matched by their definition's Id, and Single fails the test if the current
        /// event offers no option with that id.
        /// </summary>
        private static IJourneyEventOption Option(IJourneyEvent evt, string id) => evt.Options.Single(option => option.Definition.Id == id);

        [Fact]
        public void JourneyFromTheExplorerPlatformFindsResourcesAndBringsItsInventoryHome()
        {
            var player = Boot();
            var platform = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform);
            var journey = platform.Journey;
            var explorers = Agents.Take(2).ToList();
            explorers.ForEach(explorer => journey.AddExplorer(explorer));
            // The account's food is read before loading, so the later check proves that all 10
            // moved out of it.
            var foodInAccount = Center.Amount(ResourceType.Food);
            Load(journey, ResourceType.Food, 10);
            Load(journey, ResourceType.Stone, 2);

            Assert.Equal(JourneyStatus.Loadout, journey.Status);
            Assert.True(journey.CanBeStarted);
            Assert.Equal(foodInAccount - 10, Center.Amount(ResourceType.Food));

            journey.Start();
            Assert.Equal(JourneyStatus.Started, journey.Status);
            Assert.All(explorers, explorer => Assert.True(explorer.IsOnJourney));

            // The first event of a journey is expected to be Twisting Paths, waiting for an option
            // to be chosen.
            var evt = NextEvent(journey);
            Assert.Equal(JourneyStatus.Ongoing, journey.Status);
            Assert.Equal(JourneyEventStatus.ChooseEventOption, journey.LatestEventStatus);
            Assert.Equal(JourneyEventId.TwistingPaths, evt.Id);

            // Food and each explorer's social need are recorded to measure the option's effects.
            var food = journey.Inventory.Amount(Slot(ResourceType.Food));
            var social = explorers.Select(explorer => explorer.Needs.Social.Value).ToList();
            journey.ChooseEventOption(Option(evt, "FollowTheRiver"));

            // Follow The River is expected to cost 2 food, put 5 wood among the rewards, halve
            // travel time and raise social by 1 capped at 3, so a social of 1 becomes 2 and one of
            // 3 stays 3.
            Assert.Equal(food - 2, journey.Inventory.Amount(Slot(ResourceType.Food)));
            Assert.Equal(5, journey.RewardsInventory.Amount(Slot(ResourceType.Wood)));
            Assert.Equal(0.5f, journey.TravelTimeToNextSectorMultiplier);
            Assert.Equal(social.Select(value => Math.Min(value + 1, 3)), explorers.Select(explorer => explorer.Needs.Social.Value));
            Assert.Equal(JourneyEventStatus.ChooseContinueOrReturn, journey.LatestEventStatus);

            // The rewards are moved into the inventory before the return, so concluding brings
            // home everything the journey holds.
            journey.RewardsInventory.TransferAllToOtherInventory(journey.Inventory);
            journey.Return();
            NextEvent(journey);
            Assert.Equal(JourneyStatus.FinishedReachedHome, journey.Status);

            var stone = Center.Amount(ResourceType.Stone);
            // The exploration rate of the destination's quadrant is read first, so the later check
            // proves that concluding raised it.
            var explorationRate = player.Resolve<ISectorExplorationService>().GetExplorationRate(journey.Destination.ToQuadrant());
            journey.Conclude();

            Assert.True(journey.IsConcluded);
            // Concluding puts the inventory into the account, so the 2 loaded stones come back.
            Assert.Equal(stone + 2, Center.Amount(ResourceType.Stone));
            Assert.False(journey.Inventory.HasAny);
            Assert.All(explorers, explorer => Assert.False(explorer.IsOnJourney));
            Assert.True(player.Resolve<ISectorExplorationService>().GetExplorationRate(journey.Destination.ToQuadrant()) > explorationRate);
            // The concluded journey is kept by the platform, and a new journey in loadout takes
            // its place.
            Assert.Contains(journey, platform.ConcludedJourneys);
            Assert.NotSame(journey, platform.Journey);
            Assert.Equal(JourneyStatus.Loadout, platform.Journey.Status);
        }

        [Fact]
        public void JourneyEventOptionsMakeExplorersJoinGainFearLoseResourcesAndDie()
        {
            var player = Boot();
            var journey = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform).Journey;
            Agents.Take(2).ToList().ForEach(explorer => journey.AddExplorer(explorer));
            Load(journey, ResourceType.Food, 12);
            journey.Start();
            var died = new List<Agent>();
            // Explorer deaths are gathered so that the cliff option can be checked to kill exactly
            // one.
            player.Resolve<IJourneyService>().OnJourneyExplorerDied += died.Add;

            // Help The Stranger is expected to add a third explorer who is already on the journey,
            // plus one set of sledgehammers among the rewards.
            journey.ChooseEventOption(Option(NextEvent(journey), "HelpTheStranger"));
            Assert.Equal(3, journey.Explorers.Registration.Count);
            var newcomer = journey.Explorers.Registration.Registrants.Last();
            Assert.True(newcomer.IsOnJourney);
            Assert.Equal(1, journey.RewardsInventory.Amount(new JourneyItemInventorySlotIdentifier(JourneyItem.SledgeHammers)));

            // Continue must come before the next event can be forced.
            journey.Continue();
            var evt = NextEvent(journey);
            var food = journey.Inventory.Amount(Slot(ResourceType.Food));
            var fear = journey.Explorers.Fear.Value;
            journey.ChooseEventOption(Option(evt, "RestInTheCave"));
            // Rest In The Cave costs 1 food, floored at 0, and lowers fear by 5; the fear
            // comparison uses 3 decimal places.
            Assert.Equal(Math.Max(food - 1, 0), journey.Inventory.Amount(Slot(ResourceType.Food)));
            Assert.Equal(fear - 5, journey.Explorers.Fear.Value, 3);

            journey.Continue();
            // Climb The Cliff kills one explorer, who disappears and leaves the registration,
            // leaving 2 of 3.
            journey.ChooseEventOption(Option(NextEvent(journey), "ClimbTheCliff"));
            var dead = Assert.Single(died);
            Assert.Equal(2, journey.Explorers.Registration.Count);
            Assert.True(dead.IsDisappeared);
            Assert.DoesNotContain(dead, journey.Explorers.Registration.Registrants);
        }

        [Fact]
        public void JourneyWhoseExplorersAllDiedIsAcknowledgedAndItsInventoryLost()
        {
            var player = Boot();
            var platform = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform);
            var journey = platform.Journey;
            var explorer = Agents.First();
            journey.AddExplorer(explorer);
            Load(journey, ResourceType.Stone, 2);
            journey.Start();
            var evt = NextEvent(journey);

            // Return is refused while the event still waits for its option.
            Assert.Throws<InvalidOperationException>(() => journey.Return());
            // With one explorer, the cliff option kills the whole party, after which Continue,
            // Return and Conclude are all refused.
            journey.ChooseEventOption(Option(evt, "ClimbTheCliff"));
            Assert.True(explorer.IsDisappeared);
            Assert.Equal(0, journey.Explorers.Registration.Count);
            Assert.Throws<InvalidOperationException>(() => journey.Continue());
            Assert.Throws<InvalidOperationException>(() => journey.Return());
            Assert.Throws<InvalidOperationException>(() => journey.Conclude());

            // The deaths must be acknowledged before the journey can be concluded.
            journey.AcknowledgeAllDied();
            Assert.Equal(JourneyStatus.FinishedAllDied, journey.Status);
            var stone = Center.Amount(ResourceType.Stone);
            journey.Conclude();

            // A journey whose explorers all died brings nothing home: the stone stays as it was,
            // yet the inventory is emptied.
            Assert.Equal(stone, Center.Amount(ResourceType.Stone));
            Assert.False(journey.Inventory.HasAny);
            Assert.Equal(JourneyStatus.Loadout, platform.Journey.Status);
            // A journey can be concluded only once.
            Assert.Throws<InvalidOperationException>(() => journey.Conclude());
        }

        [Fact]
        public void JourneyLoadoutTakesAsManyExplorersAsThePlatformHoldsAndStepsAreRefusedOutOfOrder()
        {
            Boot();
            var journey = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform).Journey;
            var agents = Agents;

            // A journey with no explorers cannot start.
            Assert.False(journey.CanBeStarted);
            agents.Take(4).ToList().ForEach(agent => journey.AddExplorer(agent));
            // The platform holds three explorers, so the fourth agent added is not registered.
            Assert.Equal(3, journey.Explorers.Registration.Count);
            Assert.DoesNotContain(agents[3], journey.Explorers.Registration.Registrants);
            // Out of order, even a null option gives InvalidOperationException rather than an
            // argument error.
            Assert.Throws<InvalidOperationException>(() => journey.ChooseEventOption(null));
            Assert.Throws<InvalidOperationException>(() => journey.Continue());
            Assert.Throws<InvalidOperationException>(() => journey.Conclude());

            // Three explorers and an empty inventory are enough to start, and a second Start is
            // refused.
            journey.Start();
            Assert.Throws<InvalidOperationException>(() => journey.Start());
        }

        [Fact]
        public void JourneyWaitingForAnEventOptionIsSaved()
        {
            var player = Boot();
            var journey = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform).Journey;
            Agents.Take(2).ToList().ForEach(explorer => journey.AddExplorer(explorer));
            Load(journey, ResourceType.Food, 10);
            journey.Start();

            // The first event is saved while its option is still unchosen.
            Assert.False(NextEvent(journey).WasChosen);
            player.Save();
            Assert.True(player.Resolve<ISaveGameStorage>().SaveGameExists);
        }

        [Fact]
        public void JourneyStepFeedsAHungryExplorerWhileAnotherIsFull()
        {
            Boot();
            var journey = Place<ExplorerPlatform>(BuildingType.ExplorerPlatform).Journey;
            Agents.Take(2).ToList().ForEach(explorer => journey.AddExplorer(explorer));
            Load(journey, ResourceType.Food, 12);
            journey.Start();
            var full = journey.Explorers.Registration.Registrants[0];
            var hungry = journey.Explorers.Registration.Registrants[1];
            // Food needs are set to 3 and -3 directly, so one stats calculation must raise the
            // hungry explorer to 3.
            full.Needs.Food.Set(3);
            hungry.Needs.Food.Set(-3);

            journey.CreateStatsChanges().Calculate();

            Assert.Equal(3, hungry.Needs.Food.Value);
        }

        #endregion

        #region Caravans, trade routes and outposts

        // What the camera view does when the camera is repositioned: the position it shows is focused.
        private void FollowTheCamera()
        {
            var positionService = Player.Resolve<IPositionService>();
            // Each reposition request is turned into a focus of its position, so focusing a
            // quadrant moves the position service there.
            Player.Resolve<ICameraRepositionService>().OnRepositioned += request => positionService.Focus(request.Position);
        }

        private void ExploreAndPay(IQuadrant quadrant)
        {
            // Every sector of the quadrant is explored, then exactly the influence and resources
            // the outpost costs are added, so paying succeeds whatever the account held.
            Player.Resolve<ISectorExplorationService>().ExploreAll(quadrant.Id);
            Center.Add(ResourceType.Influence, quadrant.InfluenceToSendOutpostCaravan);
            Center.Add(quadrant.ResourcesForOutpostCaravan);
            quadrant.PayCostAndPrepareToSetup();
        }

        private void RunTicksUntil(Func<bool> condition, int maxTicks)
        {
            // The condition is checked before each tick, so nothing runs when it already holds;
            // with maxTicks 20, a condition first true after the 20th tick still passes, since the
            // assert checks it once more.
            for (var tick = 0; tick < maxTicks && !condition(); tick++)
            {
                Player.RunTicks(1);
            }

            Assert.True(condition(), $"not reached within {maxTicks} ticks");
        }

        [Fact]
        public void OutpostCaravanFoundsAnOutpostAndATradeRouteCarriesGoodsBothWays()
        {
            var player = Boot();
            FollowTheCamera();
            var north = player.Resolve<IQuadrantService>().GetQuadrant(QuadrantId.North);
            var caravans = player.Resolve<ICaravanService>();
            ExploreAndPay(north);
            // The quadrant is marked as sent, then the caravan itself is created with two settlers
            // and 30 wood for the North.
            north.SendOutpostCaravan();
            var settlers = Agents.Take(2).ToList();
            var caravan = caravans.CreateOutpostCaravan(QuadrantId.Center, QuadrantId.North, settlers, new Resources().With(ResourceType.Wood, 30));

            // Within 120 ticks the caravan is expected to unlock the North and wait for a fire,
            // its 30 wood already in the North's account.
            RunTicksUntil(() => north.Status == QuadrantStatus.Unlocked, 120);
            Assert.Equal(CaravanStatus.WaitingForFire, caravan.Status);
            var outpost = player.Resolve<IResourceAccountService>().GetAccount(QuadrantId.North);
            Assert.Equal(30f, outpost.Amount(ResourceType.Wood));
            var focus = player.Resolve<IQuadrantFocusService>();
            Assert.True(focus.FocusingPossible);
            // Focus moves to the North, so the fire and stockpile are placed there, near where the
            // caravan stands.
            focus.FocusNext();
            Assert.Equal(QuadrantId.North, player.Resolve<ICurrentQuadrantService>().CurrentQuadrantId);
            var outpostFire = Place<OutpostFire>(BuildingType.OutpostFire, caravan.CurrentPosition);
            Place<Stockpile>(BuildingType.Stockpile, outpostFire.Center);
            // The caravan leaves the service's list within 20 ticks of the stockpile being placed,
            // and its settlers now belong to the North.
            RunTicksUntil(() => !caravans.Caravans.Contains(caravan), 20);
            Assert.All(settlers, settler => Assert.Equal(QuadrantId.North, settler.QuadrantId));

            // Focus returns to the center, where the trade post and its stockpile go; the route's
            // first trade is expected to head to the North.
            focus.FocusPrevious();
            Assert.Equal(QuadrantId.Center, player.Resolve<ICurrentQuadrantService>().CurrentQuadrantId);
            Place<Stockpile>(BuildingType.Stockpile);
            var tradePost = Place<TradePost>(BuildingType.TradePost);
            var route = tradePost.TradeRoute;
            Assert.Contains(route, player.Resolve<ITradeRouteService>().TradeRoutes);
            Assert.Equal(QuadrantId.North, route.NextTrade.Destination);
            // Starting is refused while no agent is assigned to the trade post.
            Assert.Throws<InvalidOperationException>(() => route.StartRoute());
            Agents.First(agent => agent.QuadrantId == QuadrantId.Center).AssignToBuilding(tradePost, AgentBuildingAssignmentType.Normal);
            // The trade sends 10 wood out and asks for 5 copper ore back, so the outpost gets 20
            // ore to give.
            route.NextTrade.OutboundResources.Add(ResourceType.Wood, 10);
            route.NextTrade.InboundResources.Add(ResourceType.CopperOre, 5);
            outpost.Add(ResourceType.CopperOre, 20);
            route.StartRoute();

            // The caravan loads the 10 wood, then within 120 ticks holds the 5 ore with no wood
            // left, and the outpost keeps 20 - 5 = 15 ore.
            RunTicksUntil(() => route.Caravan.ResourceStorage.Amount(ResourceType.Wood) == 10, 30);
            RunTicksUntil(() => route.Caravan.ResourceStorage.Amount(ResourceType.CopperOre) == 5, 120);
            Assert.Equal(0f, route.Caravan.ResourceStorage.Amount(ResourceType.Wood));
            Assert.Equal(15f, outpost.Amount(ResourceType.CopperOre));
            // At the trade's end the ore has reached the center and none is left in the caravan.
            RunTicksUntil(() => route.Caravan.CurrentTrade.Status == TradeStatus.TradePostEnd, 120);
            Assert.Equal(5f, Center.Amount(ResourceType.CopperOre));
            Assert.False(route.Caravan.ResourceStorage.HasAny(ResourceType.CopperOre));
        }

        [Fact]
        public void OutpostNeedsItsQuadrantExploredAndPaidAndTradePostsNeedAnOutpost()
        {
            var player = Boot();
            var quadrants = player.Resolve<IQuadrantService>();
            var north = quadrants.GetQuadrant(QuadrantId.North);
            var exploration = player.Resolve<ISectorExplorationService>();
            var focus = player.Resolve<IQuadrantFocusService>();
            var repositioned = 0;
            // Reposition requests are counted to show that focusing does nothing before an outpost
            // exists.
            player.Resolve<ICameraRepositionService>().OnRepositioned += _ => repositioned++;

            // A trade post cannot be placed without an outpost.
            Assert.False(player.Resolve<IBuildingToPlaceService>().FindByType(BuildingType.TradePost).CanBePlaced);
            Assert.False(focus.FocusingPossible);
            focus.FocusNext();
            Assert.Equal(0, repositioned);
            Assert.Equal(0f, north.ExplorationRate);
            // Paying and sending are both refused while the North is unexplored.
            Assert.Throws<InvalidOperationException>(() => north.PayCostAndPrepareToSetup());
            Assert.Throws<InvalidOperationException>(() => north.SendOutpostCaravan());

            exploration.Explore(QuadrantId.North, 1);
            // One unit of exploration gives a rate above 0 but below the threshold for an outpost,
            // 100 units cap it at 1, and other quadrants stay untouched.
            Assert.InRange(north.ExplorationRate, 0.01f, north.ExplorationRateToSetupOutpost - 0.01f);
            Assert.False(north.CanSetupForOutpostCaravan);
            exploration.Explore(QuadrantId.North, 100);
            Assert.Equal(1f, north.ExplorationRate);
            Assert.Equal(0f, quadrants.GetQuadrant(QuadrantId.South).ExplorationRate);

            // All influence is removed, so paying is refused for lack of it.
            Center.Remove(ResourceType.Influence, Center.Amount(ResourceType.Influence));
            Assert.False(north.EnoughResourcesToSetupOutpost);
            Assert.Throws<InvalidOperationException>(() => north.PayCostAndPrepareToSetup());
            // Adding the cost plus 10 leaves exactly 10 after paying, showing that paying takes
            // exactly InfluenceToSendOutpostCaravan.
            Center.Add(ResourceType.Influence, north.InfluenceToSendOutpostCaravan + 10);
            Assert.True(north.CanSetupForOutpostCaravan);
            north.PayCostAndPrepareToSetup();
            Assert.Equal(10f, Center.Amount(ResourceType.Influence));
            Assert.Equal(QuadrantStatus.ReadyToSetup, north.Status);
            // Paying and sending each work once: a second call of either is refused.
            Assert.Throws<InvalidOperationException>(() => north.PayCostAndPrepareToSetup());
            north.SendOutpostCaravan();
            Assert.Equal(QuadrantStatus.CaravanSent, north.Status);
            Assert.Throws<InvalidOperationException>(() => north.SendOutpostCaravan());
        }

        #endregion

        #region Spiritual upgrades and Twice Born

        private ISpiritualUpgradeTree GreenTree => Player.Resolve<ISpiritualUpgradesService>().GetTree(SpiritualUpgradeTreeType.Green);

        // The spiritual points an agent gains by consuming green medicine, up to the tree's next goal.
        private void GatherPointsForNextUpgrade(Agent agent)
        {
            var tree = GreenTree;
            // With a goal of 10 and 4 points gathered, 6 green medicine are consumed.
            agent.ConsumeMedicine(ResourceType.GreenMedicine, tree.SpiritualPointsGoal - tree.SpiritualPointsCurrent);
        }

        private static bool HasItsEffect(ISpiritualUpgrade upgrade) =>
            upgrade.Modifications.All(modifications => modifications.FindAllById(upgrade.Definition.Type).Any());

        [Fact]
        public void SpiritualPointsUnlockTheGreenTreeUpToTwiceBornWhichBringsTheDisappearedBackOnce()
        {
            var player = Boot();
            var tree = GreenTree;
            var agents = Agents;
            var fire = player.Resolve<ITheFireService>().TheFire.Center;
            var modifiers = player.Resolve<Modifiers>();
            var canBeUnlocked = 0;
            // Each notification that an upgrade can be unlocked is counted; five are expected for
            // five rounds.
            player.Resolve<ISpiritualUpgradesService>().OnUpgradeCanBeUnlocked += _ => canBeUnlocked++;
            // Five relics are added; the five rounds below leave 3 of them.
            Center.Add(ResourceType.Relic, 5);

            for (var step = 0; step < 5; step++)
            {
                GatherPointsForNextUpgrade(agents[0]);
                Assert.True(tree.NextUpgradeCanBeUnlocked);
                tree.ChooseNextUpgrade();
                // Both options are kept, so the test can check that the first is unlocked with its
                // effect and the second dismissed.
                var (first, second) = tree.Options.Value;
                tree.FirstOptionChosen();
                Assert.True(tree.IsUnlocked(first.Definition.Type));
                Assert.Contains(second.Definition.Type, tree.DismissedUpgrades);
                Assert.True(HasItsEffect(first));
                Assert.Equal(0f, tree.SpiritualPointsCurrent);
            }

            Assert.Equal(5, canBeUnlocked);
            Assert.Equal(3f, Center.Amount(ResourceType.Relic));
            Assert.True(tree.NextUpgradeIsFinal);
            Assert.False(modifiers.Agent.SpiritualUpgrades.TwiceBornActive);
            var lostBefore = agents[2];
            // This agent disappears before Twice Born exists; unlocking it is expected to bring
            // the agent back.
            lostBefore.Disappear(DisappearingReason.Starvation);
            player.RunTicks(1);
            GatherPointsForNextUpgrade(agents[0]);
            // The relic goal is read before the final choice, so the account can be checked to
            // drop by exactly that many.
            var relicsGoal = tree.RelicsGoal;
            tree.FinalChosen();
            Assert.Equal(3f - relicsGoal, Center.Amount(ResourceType.Relic));
            Assert.True(tree.IsUnlocked(SpiritualUpgradeType.TwiceBorn));
            Assert.True(modifiers.Agent.SpiritualUpgrades.TwiceBornActive);
            Assert.False(lostBefore.IsDisappeared);

            // the world's tick in which it disappears is the first of its rebirth time
            var lost = agents[1];
            lost.Disappear(DisappearingReason.Starvation);
            var rebirthTime = player.Resolve<SpiritualUpgrades>().TwiceBornUpgrade.TicksUntilRebirth;
            // With a rebirth time of 10 ticks, the agent is still gone after 9 and back after the
            // 10th.
            player.RunTicks(rebirthTime - 1);
            Assert.True(lost.IsDisappeared);
            player.RunTicks(1);
            Assert.False(lost.IsDisappeared);
            // The reborn agent stands exactly at the spawn radius from the fire, and both reborn
            // agents carry the Twice Born perk.
            Assert.Equal(player.Resolve<SpiritualUpgrades>().TwiceBornUpgrade.DistanceFromFireSpawnRadius, fire.DistanceTo(lost.CurrentPosition));
            Assert.True(player.Resolve<IPerkService>().AgentHasPerk(lost.Id, PerkType.TwiceBorn));
            Assert.True(player.Resolve<IPerkService>().AgentHasPerk(lostBefore.Id, PerkType.TwiceBorn));

            // no one twice
            lost.Disappear(DisappearingReason.Starvation);
            // A whole rebirth time passes and the agent stays gone, since it was reborn once
            // already.
            player.RunTicks(rebirthTime);
            Assert.True(lost.IsDisappeared);
        }

        [Fact]
        public void UpgradesNeedTheirPointsAndRelicsInTheirOrder()
        {
            Boot();
            var tree = GreenTree;
            var agent = Agents.First();

            Assert.Equal(SpiritualUpgradeCategory.Basic, tree.GetCurrentCategory());
            // Choosing an option before ChooseNextUpgrade gives ArgumentException.
            Assert.Throws<ArgumentException>(() => tree.FirstOptionChosen());
            // One point short of the goal, the upgrade cannot be unlocked, choosing the second
            // option is refused and nothing is chosen.
            agent.ConsumeMedicine(ResourceType.GreenMedicine, tree.SpiritualPointsGoal - 1);
            Assert.False(tree.NextUpgradeCanBeUnlocked);
            tree.ChooseNextUpgrade();
            Assert.Throws<ArgumentException>(() => tree.SecondOptionChosen());
            Assert.Empty(tree.ChosenUpgrades);
            // Taking away twice the goal floors the points at 0.
            tree.DecrementProgress(tree.SpiritualPointsGoal * 2);
            Assert.Equal(0f, tree.SpiritualPointsCurrent);
            // Yellow medicine adds nothing to the green tree.
            agent.ConsumeMedicine(ResourceType.YellowMedicine, 100);
            Assert.Equal(0f, tree.SpiritualPointsCurrent);

            // Three rounds of second options finish the basic category, so the next upgrade is in
            // the relic category.
            for (var step = 0; step < 3; step++)
            {
                GatherPointsForNextUpgrade(agent);
                tree.ChooseNextUpgrade();
                tree.SecondOptionChosen();
            }

            Assert.Equal(SpiritualUpgradeCategory.Relic, tree.GetCurrentCategory());
            // With no relics, enough points still do not unlock; adding RelicsGoal relics does.
            Center.Remove(ResourceType.Relic, Center.Amount(ResourceType.Relic));
            GatherPointsForNextUpgrade(agent);
            Assert.False(tree.NextUpgradeCanBeUnlocked);
            Center.Add(ResourceType.Relic, tree.RelicsGoal);
            Assert.True(tree.NextUpgradeCanBeUnlocked);
            tree.ChooseNextUpgrade();
            Assert.Contains(tree.Options.Value.Item1.Definition.Type, new[]
            {
                SpiritualUpgradeType.ConsoledPsyche, SpiritualUpgradeType.EusebianFields, SpiritualUpgradeType.JoyousBrawlers,
                SpiritualUpgradeType.SpiritsOfTheForest, SpiritualUpgradeType.WildReproduction
            });
            tree.FirstOptionChosen();
            // The relic account drops to 0, so unlocking takes exactly RelicsGoal relics, making 4
            // upgrades chosen.
            Assert.Equal(0f, Center.Amount(ResourceType.Relic));
            Assert.Equal(4, tree.ChosenUpgrades.Count);
        }

        #endregion

        #region Rituals and eclipse rituals

        [Fact]
        public void RitualAtTheSpiritLodgeAndEclipseRitualRunAndEndWithTheirEffects()
        {
            var player = Boot();
            // Wood and stone cover the tent and the spirit lodge.
            Center.Add(ResourceType.Wood, 200);
            Center.Add(ResourceType.Stone, 200);
            Place<Tent>(BuildingType.Tent);
            var lodge = Place<SpiritLodge>(BuildingType.SpiritLodge);
            var ritual = player.Resolve<IRitualService>().Get(QuadrantId.Center);
            // The lodge runs the center quadrant's ritual from the service, not a separate one.
            Assert.Same(ritual, lodge.Ritual);
            // Twenty green medicine are expected to drop by one for each attendee.
            Center.Add(ResourceType.GreenMedicine, 20);
            ritual.MedicineType = MedicineType.Green;
            var eclipseRituals = player.Resolve<IEclipseRitualService>();
            Center.Add(ResourceType.Influence, 100);
            var tree = GreenTree;
            var concluded = new List<Agent>();
            ritual.OnRitualConcluded += attendees => concluded.AddRange(attendees);

            Assert.True(ritual.CanStartRitual);
            // Once started, the ritual calls the tribe and can be neither restarted nor switched
            // to another medicine.
            ritual.Start();
            Assert.Equal(RitualStatus.CallingTheTribe, ritual.Status);
            Assert.False(ritual.CanStartRitual);
            Assert.False(ritual.CanChangeMedicineType);
            RunTicksUntil(() => ritual.Status == RitualStatus.Ongoing, 60);
            Assert.NotEmpty(ritual.Attendees);
            // Spiritual needs are recorded when the ritual turns Ongoing, to be compared with the
            // agents in the conclusion.
            var spiritual = ritual.Attendees.ToDictionary(agent => agent, agent => agent.Needs.Spiritual.Value);

            Assert.True(eclipseRituals.CanStartRitual);
            var influence = Center.Amount(ResourceType.Influence);
            // The eclipse ritual can start while the lodge's ritual is ongoing, and starting takes
            // its influence cost.
            eclipseRituals.StartEclipseRitual();
            Assert.Equal(EclipseRitualStatus.CallingTheTribe, eclipseRituals.EclipseRitual.Status);
            Assert.Equal(influence - eclipseRituals.EclipseRitual.CostsInInfluence, Center.Amount(ResourceType.Influence));

            RunTicksUntil(() => ritual.Status == RitualStatus.Ending, 60);
            // The concluded agents are exactly those recorded, each with spiritual raised by at
            // least 1 (capped at 3), one green medicine and one green point spent per attendee.
            Assert.Equal(spiritual.Keys.OrderBy(agent => agent.Id), concluded.OrderBy(agent => agent.Id));
            Assert.All(spiritual, pair => Assert.True(pair.Key.Needs.Spiritual.Value >= Math.Min(pair.Value + 1, 3)));
            Assert.Equal(20f - concluded.Count, Center.Amount(ResourceType.GreenMedicine), 3);
            Assert.Equal(concluded.Count, tree.SpiritualPointsCurrent, 3);
            Assert.All(concluded, agent => Assert.True(agent.RitualStats.HasAttendedRitual(MedicineType.Green)));
            // During cooldown, the medicine type can be changed again.
            RunTicksUntil(() => ritual.Status == RitualStatus.Cooldown, 20);
            Assert.True(ritual.CanChangeMedicineType);

            // The eclipse ritual's perk appears only once that ritual reaches Ending, within 80
            // ticks.
            Assert.Empty(player.Resolve<IPerkService>().FindAllByType(PerkType.EclipseRitualConcluded));
            RunTicksUntil(() => eclipseRituals.EclipseRitual.Status == EclipseRitualStatus.Ending, 80);
            Assert.NotEmpty(player.Resolve<IPerkService>().FindAllByType(PerkType.EclipseRitualConcluded));
        }

        [Fact]
        public void AgentsThatMayOnlyAttendRedRitualsDoNotJoinAGreenRitual()
        {
            var player = Boot();
            Center.Add(ResourceType.Wood, 200);
            Center.Add(ResourceType.Stone, 200);
            Place<Tent>(BuildingType.Tent);
            var ritual = Place<SpiritLodge>(BuildingType.SpiritLodge).Ritual;
            Center.Add(ResourceType.GreenMedicine, 20);
            ritual.MedicineType = MedicineType.Green;
            // The test itself is passed to Enable as the modification's owner.
            player.Resolve<Modifiers>().Agent.Ritual.OnlyAttendRedMedicineRitualModifications.Enable(this);

            ritual.Start();
            RunTicksUntil(() => ritual.Status == RitualStatus.Ongoing, 60);

            // With green rituals closed to all but those assigned to the lodge, every attendee is
            // expected to be one of them.
            Assert.All(ritual.Attendees, agent => Assert.True(agent.IsAssignedTo(BuildingType.SpiritLodge)));
        }

        [Fact]
        public void RitualsStartOnlyWithAShamanAndEclipseRitualsOnlyWithTheInfluence()
        {
            var player = Boot();
            var ritual = player.Resolve<IRitualService>().Get(QuadrantId.Center);
            var eclipseRituals = player.Resolve<IEclipseRitualService>();

            // Without a shaman, Start does nothing and the ritual stays Preparing; each quadrant
            // has its own ritual.
            Assert.Contains(RitualUnavailabilityReason.NoShamanAssigned, ritual.GetUnavailabilityReasons());
            Assert.False(ritual.CanStartRitual);
            ritual.Start();
            Assert.Equal(RitualStatus.Preparing, ritual.Status);
            Assert.NotSame(ritual, player.Resolve<IRitualService>().Get(QuadrantId.North));

            Center.Remove(ResourceType.Influence, Center.Amount(ResourceType.Influence));
            // One influence short of the cost, the eclipse ritual refuses to start and takes
            // nothing.
            Center.Add(ResourceType.Influence, eclipseRituals.EclipseRitual.CostsInInfluence - 1);
            Assert.False(eclipseRituals.CanStartRitual);
            eclipseRituals.StartEclipseRitual();
            Assert.Equal(EclipseRitualStatus.Preparing, eclipseRituals.EclipseRitual.Status);
            Assert.Equal(eclipseRituals.EclipseRitual.CostsInInfluence - 1, Center.Amount(ResourceType.Influence));

            // The account now holds twice the cost, so the first start takes one cost, and a
            // second start is refused without taking more.
            Center.Add(ResourceType.Influence, eclipseRituals.EclipseRitual.CostsInInfluence + 1);
            eclipseRituals.StartEclipseRitual();
            var influence = Center.Amount(ResourceType.Influence);
            Assert.False(eclipseRituals.CanStartRitual);
            eclipseRituals.StartEclipseRitual();
            Assert.Equal(influence, Center.Amount(ResourceType.Influence));
        }

        #endregion

        #region Factions, philosophies and inner conflicts

        /// <summary>
        /// The last event triggered since RecordShownEvents, or null before any.
        /// </summary>
        private IEvent _shownEvent;

        /// <summary>
        /// Each call adds another handler, so it belongs once per test, before the first Answer.
        /// </summary>
        private void RecordShownEvents() => Player.Resolve<IEventService>().OnTriggered += evt => _shownEvent = evt;

        // What the event window does: the event is shown and the player picks an option.
        private void Answer(EventId eventId, EventOption option)
        {
            // With no event shown, the ?. yields null and this assert fails before ChooseOption is
            // reached.
            Assert.Equal(eventId, _shownEvent?.EventDefinition.Id);
            _shownEvent.ChooseOption(option);
        }

        private void ActivateFaithFactions()
        {
            var events = Player.Resolve<IEventService>();
            // Each faction's spawn event is shown and answered with option One; afterwards both
            // faith factions are expected to be active.
            events.ShowEvent(EventId.GreenFactionSpawn);
            Answer(EventId.GreenFactionSpawn, EventOption.One);
            events.ShowEvent(EventId.YellowFactionSpawn);
            Answer(EventId.YellowFactionSpawn, EventOption.One);
        }

        private void ChooseUpgrades(SpiritualUpgradeTreeType treeType, ResourceType medicine, int count)
        {
            var tree = Player.Resolve<ISpiritualUpgradesService>().GetTree(treeType);
            for (var step = 0; step < count; step++)
            {
                // Each round consumes exactly the points still missing, then takes the first
                // option.
                Agents.First().ConsumeMedicine(medicine, tree.SpiritualPointsGoal - tree.SpiritualPointsCurrent);
                tree.ChooseNextUpgrade();
                tree.FirstOptionChosen();
            }
        }

        // A conflict that heats up within some ticks and is decided within the given ticks, so that the game's own ticks
        // can play it through.
        private void ShortenConflicts(IInnerConflict conflict, int duration)
        {
            // The first overwrite goes to the shared InnerConflict balancing, so it affects every
            // conflict, and the second to this conflict's definition only; a duration of 60 gives
            // {"duration": 60, "fightingDurationInTicks": 10}.
            UnityEngine.JsonUtility.FromJsonOverwrite("{\"progressForConflictStart\": 0.1}", Player.Resolve<Balancing>().InnerConflict);
            UnityEngine.JsonUtility.FromJsonOverwrite($"{{\"duration\": {duration}, \"fightingDurationInTicks\": 10}}", conflict.Definition);
        }

        private void RunTicksUntilFactionsUpdate()
        {
            var frequency = Player.Resolve<Balancing>().Factions.UpdateFrequency;
            // At most frequency ticks always reach the next multiple: with frequency 5 and round
            // 7, 3 ticks reach round 10; on a multiple, no tick runs.
            RunTicksUntil(() => Player.Tick.Round % frequency == 0, frequency);
        }

        [Theory]
        [InlineData(FactionType.GreenFaith)]
        [InlineData(FactionType.YellowFaith)]
        public void AgentsJoinFaithFactionsAndTheirReligiousSchismHeatsUpStartsAndIsWonByASide(FactionType side)
        {
            var player = Boot();
            RecordShownEvents();
            // Three upgrades are chosen in both the green and the yellow tree before the factions
            // are activated.
            ChooseUpgrades(SpiritualUpgradeTreeType.Green, ResourceType.GreenMedicine, 3);
            ChooseUpgrades(SpiritualUpgradeTreeType.Yellow, ResourceType.YellowMedicine, 3);
            var factions = player.Resolve<IFactionService>();
            var green = factions.GetFaction(FactionType.GreenFaith);
            var yellow = factions.GetFaction(FactionType.YellowFaith);
            Assert.Equal(FactionStatus.Inactive, green.Status);
            ActivateFaithFactions();
            Assert.Equal(FactionStatus.Active, green.Status);
            Assert.Equal(FactionStatus.Active, yellow.Status);

            // the tribe has grown big, which lowers its cohesion, and the agents hold their faiths
            var agentService = player.Resolve<IAgentService>();
            var fire = player.Resolve<ITheFireService>().TheFire.Center;
            for (var i = 0; i < 110; i++)
            {
                // All 110 agents spawn at the first position found at distance 3 from the fire.
                agentService.SpawnAgent(fire.AtDistance(3).First());
            }
            player.RunTicks(1);
            var agents = Agents;
            for (var i = 0; i < agents.Count; i++)
            {
                // Even-indexed agents lean green and odd-indexed ones yellow by 20, and the first
                // ten also lean towards improvement by 30.
                agents[i].Opinions.ChangeOpinion(i % 2 == 0 ? FactionType.GreenFaith : FactionType.YellowFaith, 20);
            }
            agents.Take(10).ToList().ForEach(agent => agent.Opinions.ChangeOpinion(FactionType.Improvement, 30));
            RunTicksUntilFactionsUpdate();

            // The green faith holds exactly the even-indexed agents, the yellow faith the rest,
            // and no agent is in both.
            Assert.Equal(agents.Where((_, i) => i % 2 == 0).OrderBy(agent => agent.Id), green.Members.OrderBy(agent => agent.Id));
            Assert.Equal(agents.Count - green.Size, yellow.Size);
            Assert.All(green.Members, agent => Assert.False(agent.Factions.IsInFaction(FactionType.YellowFaith)));
            var improvement = player.Resolve<IPhilosophicalFactionService>().GetFaction(PhilosophyType.Improvement, QuadrantId.Center);
            Assert.True(improvement.MembersRatio > 0);
            Assert.True(improvement.SentimentChange > 0);
            // The improvement faction's sentiment change also drives the upper side of the
            // improvement–protection axis.
            Assert.Equal(improvement.SentimentChange, player.Resolve<IPhilosophyService>().ImprovementProtectionAxis.Upper.SentimentChange);

            var innerConflicts = player.Resolve<IInnerConflictService>();
            var schism = innerConflicts.InnerConflicts.Single(conflict => conflict.Definition.Type == InnerConflictType.YgReligiousSchism);
            // With the shortened start threshold and a duration of 60, the schism turns Ongoing
            // within 100 ticks.
            ShortenConflicts(schism, 60);
            RunTicksUntil(() => schism.Status == InnerConflictStatus.Ongoing, 100);

            Assert.Equal(InnerConflictStatus.Ongoing, innerConflicts.GetStatus(InnerConflictType.YgReligiousSchism));
            Assert.True(innerConflicts.IsFactionInAnyConflictOfStatus(FactionType.GreenFaith, InnerConflictStatus.Ongoing));
            Assert.True(innerConflicts.IsFactionInAnyConflictOfStatus(FactionType.YellowFaith, InnerConflictStatus.Ongoing));
            var greenWins = side == FactionType.GreenFaith;
            var (winner, loser) = greenWins ? (green, yellow) : (yellow, green);
            // The start event is answered first; after that, every change of Step marks a scoring
            // event.
            Answer(EventId.YgReligiousSchismStart, EventOption.One);
            var scoringEvents = new List<EventId>();
            while (schism.Status == InnerConflictStatus.Ongoing)
            {
                var step = schism.Step;
                player.RunTicks(1);
                if (schism.Step != step)
                {
                    // the side's option of each scoring event (the green faith's is the first only in Hatred Made Manifest)
                    var eventId = _shownEvent.EventDefinition.Id;
                    scoringEvents.Add(eventId);
                    // If green should win, Hatred Made Manifest gets option One and the other
                    // events option Two; for yellow it is the reverse.
                    Answer(eventId, (eventId == EventId.YgHatredMadeManifest) == greenWins ? EventOption.One : EventOption.Two);
                }
            }

            // Each step shows a different scoring event.
            Assert.Equal(schism.Definition.Steps, scoringEvents.Distinct().Count());
            // below zero the first faction (green) leads
            Assert.Equal((greenWins ? -1 : 1) * player.Resolve<Balancing>().InnerConflict.PointsToWin, schism.Score);
            Assert.Equal(InnerConflictStatus.Fighting, schism.Status);
            Assert.Same(winner, schism.Result.Winner);
            Answer(greenWins ? EventId.YgReligiousSchismGWinFight : EventId.YgReligiousSchismYWinFight, EventOption.One);
            // With fighting shortened to 10 ticks, the schism resolves within 11.
            RunTicksUntil(() => schism.Status == InnerConflictStatus.Resolved, schism.Definition.FightingDurationInTicks + 1);

            Assert.Equal(InnerConflictStatus.Resolved, schism.Status);
            Answer(greenWins ? EventId.YgReligiousSchismGEnd : EventId.YgReligiousSchismYEnd, EventOption.One);
            // The losing faith is disabled along with its spiritual tree, and the winner's end
            // perk exists.
            Assert.Equal(FactionStatus.Disabled, loser.Status);
            var loserTree = greenWins ? SpiritualUpgradeTreeType.Yellow : SpiritualUpgradeTreeType.Green;
            Assert.False(player.Resolve<ISpiritualUpgradesService>().GetTree(loserTree).Enabled);
            var endPerk = greenWins ? PerkType.YgReligiousSchismGreenEnd : PerkType.YgReligiousSchismYellowEnd;
            Assert.True(player.Resolve<IPerkService>().FindAllByType(endPerk).Any());
        }

        [Fact]
        public void AgentsJoinOnlyActiveFactionsOneACluster()
        {
            var player = Boot();
            RecordShownEvents();
            var factions = player.Resolve<IFactionService>();
            var green = factions.GetFaction(FactionType.GreenFaith);
            var yellow = factions.GetFaction(FactionType.YellowFaith);
            var agent = Agents.First();
            // The agent leans yellow 30, green 20 and improvement 30, yet joins nothing while the
            // faiths are inactive, and adding it directly is refused.
            agent.Opinions.ChangeOpinion(FactionType.GreenFaith, 20);
            agent.Opinions.ChangeOpinion(FactionType.YellowFaith, 30);
            agent.Opinions.ChangeOpinion(FactionType.Improvement, 30);
            RunTicksUntilFactionsUpdate();

            Assert.Equal(0, green.Size);
            Assert.Throws<InvalidOperationException>(() => green.Add(agent));

            ActivateFaithFactions();
            // After activation, the agent can join yellow, the faith it leans to most.
            Assert.True(factions.CanJoinFaction(agent, FactionType.YellowFaith));
            // One tick moves off the update round, so the wait that follows reaches the next
            // update and not the current one.
            player.RunTicks(1);
            RunTicksUntilFactionsUpdate();
            Assert.Contains(agent, yellow.Members);
            Assert.DoesNotContain(agent, green.Members);
            // In the yellow faith, the agent can join neither green nor improvement.
            Assert.False(factions.CanJoinFaction(agent, FactionType.GreenFaith));
            Assert.False(agent.Factions.IsInFaction(FactionType.Improvement));

            // Yellow drops to 5, below green's 20, so the next update moves the agent to the green
            // faith.
            agent.Opinions.ChangeOpinion(FactionType.YellowFaith, -25);
            player.RunTicks(1);
            RunTicksUntilFactionsUpdate();
            Assert.DoesNotContain(agent, yellow.Members);
            Assert.Contains(agent, green.Members);

            yellow.Disable();
            // A faction can be disabled only once.
            Assert.Throws<InvalidOperationException>(() => yellow.Disable());
        }

        [Fact]
        public void InnerConflictStaysQuietWithoutItsConditionsAndEndsNeutralWithoutAWinningSide()
        {
            var player = Boot();
            RecordShownEvents();
            ActivateFaithFactions();
            var innerConflicts = player.Resolve<IInnerConflictService>();
            // Single fails the test unless the service holds exactly one inner conflict.
            var schism = innerConflicts.InnerConflicts.Single();
            ShortenConflicts(schism, 1);
            // A full hour of ticks with only the factions active leaves the schism inactive with
            // no progress.
            player.RunTicks(Time.Tick.TicksPerHour);

            Assert.Equal(InnerConflictStatus.Inactive, schism.Status);
            Assert.Equal(0f, schism.Progress);
            // Points added while the schism is inactive are not counted.
            innerConflicts.AddScore(InnerConflictType.YgReligiousSchism, FactionType.GreenFaith, 3);
            Assert.Equal(0, schism.Score);

            // ForceStart starts the schism without its progress, and its start event must still be
            // answered.
            schism.ForceStart();
            Answer(EventId.YgReligiousSchismStart, EventOption.One);
            // Yellow points count up and green points down: 2 - 1 = 1.
            innerConflicts.AddScore(InnerConflictType.YgReligiousSchism, FactionType.YellowFaith, 2);
            innerConflicts.AddScore(InnerConflictType.YgReligiousSchism, FactionType.GreenFaith, 1);
            Assert.Equal(1, schism.Score);
            // its one scoring event moves the score by a point
            player.RunTicks(1);
            Answer(_shownEvent.EventDefinition.Id, EventOption.One);
            player.RunTicks(1);

            Assert.Equal(InnerConflictStatus.Resolved, schism.Status);
            // The schism resolves as a draw, with no winning side.
            Assert.True(schism.Result.IsDraw);
            Answer(EventId.YgReligiousSchismNeutralEnd, EventOption.One);
            // A neutral end leaves the yellow faith active.
            Assert.Equal(FactionStatus.Active, player.Resolve<IFactionService>().GetFaction(FactionType.YellowFaith).Status);
        }

        #endregion
    }
}
