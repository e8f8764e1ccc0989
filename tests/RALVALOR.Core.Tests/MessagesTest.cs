/*
 * Each fact boots a game through GameTest.Boot, resolves services from the running player, and
 * moves time in one of two ways: by running ticks, or by resetting the tick counter with JumpTo or
 * Tick.Initialize so that only the target round runs. Shown events are captured through
 * OnTriggered handlers, and notifications through the add stream of ActiveNotifications. Several
 * tests overwrite single definition fields with JsonUtility.FromJsonOverwrite to set cooldowns,
 * once-only flags or thresholds. Some facts start a second run on the same player, either with
 * Boot or EnterMainScene, and check what carries over through the test's own data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Achievements;
using RALVALOR.Core.Achievements.Unlocking.Definitions;
using RALVALOR.Core.Achievements.Unlocking.Definitions.StrengthInNumbers;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.CutScenes.Intro;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
using RALVALOR.Core.Models.Messages.Notifications;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.StartingChoices;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Scenes;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Player;
using UniRx;
using UnityEngine;
using Xunit;

namespace RALVALOR.Core.Tests
{
    // Events, notifications, achievements, tutorials, starting choices, intro cut scene.
    public class MessagesTest : GameTest
    {
        // ---- events ----

        [Fact]
        public void RegularEventComesAtItsTimespanTickAndItsOptionStartsTheChain()
        {
            // Boot uses the MoreResources option, so the tribe is the one the scene's data starts
            // with.
            var player = Boot();
            var events = player.Resolve<IEventService>();
            var shown = new List<(int Tick, IEvent Event)>();
            // Records every triggered event of any type together with the round it fired in, so
            // later assertions must filter by tick and by type.
            events.OnTriggered += evt => shown.Add((player.Tick.Round, evt));

            // The run has gone on for days (the events' time conditions hold) and the Eclipse is over: a new timespan
            // begins without a disaster, so that the draw is among the act's events, not the disasters' (none of which
            // is for the Eclipse).
            var disasters = player.Resolve<IDisasterService>();
            // DisasterEndTicks pairs a disaster type (Item1) with its end tick (Item2); Single
            // fails unless exactly one Eclipse is scheduled.
            JumpTo(player, disasters.DisasterEndTicks.Single(end => end.Item1 == DisasterType.Eclipse).Item2);
            // Read after the jump, so this is the timespan that begins at the Eclipse's end.
            var scheduled = RegularEventSchedule(player);
            Assert.Equal(2, scheduled.Count);
            // The first scheduled tick must fall outside any disaster, or the draw would come from
            // the disasters' events.
            Assert.False(disasters.GetDisasterAt(scheduled[0]).IsPresent);
            JumpTo(player, scheduled[0]);

            // Other events may fire on the same tick, so the single match is picked by both tick
            // and type.
            var regular = Assert.Single(shown, entry => entry.Tick == scheduled[0] && entry.Event.EventDefinition.Type == EventType.Regular).Event;
            Assert.Equal(EventType.Regular, regular.EventDefinition.Type);
            Assert.IsAssignableFrom<IWeightedEventDefinition>(regular.EventDefinition);
            Assert.True(events.WasShown(regular.EventDefinition.Id));

            // Lurking Hunger: option one sends the chain on; a day later the follow-up whose conditions hold is shown.
            events.ShowEvent(EventId.LurkingHunger);
            // Last() works because OnTriggered fires synchronously inside ShowEvent.
            var lurkingHunger = shown.Last().Event;
            Assert.Equal(EventId.LurkingHunger, lurkingHunger.EventDefinition.Id);
            lurkingHunger.ChooseOption(EventOption.One);
            // The overload taking an option checks which option was chosen, not only that the
            // event was shown.
            Assert.True(events.WasShown(EventId.LurkingHunger, EventOption.One));

            var food = player.Resolve<IResourceAccountService>().Center;
            // Enough food is added so that the day-later check finds the EnoughFood conditions
            // true and the NotEnoughFood ones false.
            food.AddAsMuchAsPossible(ResourceType.Food, 100);
            // 1440 ticks is the day named above; JumpTo runs only that one round, so the follow-up
            // must be due exactly then.
            JumpTo(player, player.Tick.Round + 1440);

            var followUp = shown.Last().Event;
            Assert.Equal(EventId.EnoughFood, followUp.EventDefinition.Id);
            Assert.False(events.WasShown(EventId.NotEnoughFood));
            var before = food.Amount(ResourceType.Food);
            followUp.ChooseOption(EventOption.One);
            // Amounts are compared to three decimals: with 100 food added, option one leaves the
            // earlier amount minus 75.
            Assert.Equal(before - 75, food.Amount(ResourceType.Food), 3);
        }

        [Fact]
        public void RegularEventsAreScheduledInTheirTimespanAndDrawnByTheirProbabilities()
        {
            // No Boot runs here, so the folder is created by hand; Dispose deletes it after the
            // test.
            System.IO.Directory.CreateDirectory(Application.persistentDataPath); // no game booted here
            // two events in a timespan of 100 ticks, at least 20 ticks apart
            var timespan = new RegularEventTimespan(new EventsBalancing(100, 2, 20), 1000);
            // Scans rounds 1000 to 1101 (102 values), one past each end of the timespan, and keeps
            // the rounds on which ShouldShow is true.
            var ticks = Enumerable.Range(1000, 102).Where(round => timespan.ShouldShow(new Tick(round))).ToList();
            Assert.Equal(2, ticks.Count);
            // The timespan starting at 1000 covers the next 100 rounds, 1001 to 1100, and not its
            // start round.
            Assert.All(ticks, round => Assert.InRange(round, 1001, 1100));
            Assert.True(ticks[1] - ticks[0] >= 20);
            Assert.False(timespan.ShouldCreateNewTimespan(new Tick(1100)));
            // Round 1100 is still inside; 1101 is the first round that calls for a new timespan.
            Assert.True(timespan.ShouldCreateNewTimespan(new Tick(1101)));
            // Ten events need nine gaps of 20 ticks, which is 180 ticks and more than the 100
            // available; Assert.Throws requires exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => new RegularEventTimespan(new EventsBalancing(100, 10, 20), 0));

            // the category by its probability, the type by the act's (or the act's disaster) probabilities
            var probability = JsonUtility.FromJson<EventProbabilityBalancing>(
                "{\"commonEventP\": 1, \"rareEventP\": 0, \"rareEventPIncrease\": 0.25, \"maxRareEventP\": 0.5, \"rareEventResetP\": 0," +
                " \"act1\": {\"commonPositiveEventP\": 1}, \"act1Disaster\": {\"commonDisasterEventP\": 1}}");
            // With commonEventP 1 and rareEventP 0 the category is always common, and act1's
            // commonPositiveEventP 1 makes the type positive. The lambdas supply the current act
            // and whether a disaster is running.
            var calculator = new RegularEventCalculator(probability, () => ActId.One, () => false, false);
            var result = calculator.Calculate();
            Assert.Equal(RegularEventCategory.Common, result.Category);
            Assert.Equal(RegularEventType.Positive, result.EventType);
            // each common draw makes a rare one likelier (up to its maximum)
            Assert.Equal(0.25f, calculator.ToDto().RareEventProbability, 3);
            // The disaster flag is true, so the act1Disaster block applies, and its
            // commonDisasterEventP 1 forces a disaster type.
            var duringDisaster = new RegularEventCalculator(probability, () => ActId.One, () => true, false);
            Assert.Equal(RegularEventType.Disaster, duringDisaster.Calculate().EventType);
        }

        [Fact]
        public void ChosenOptionAppliesItsEffectsOnce()
        {
            var player = Boot();
            var events = player.Resolve<IEventService>();
            var agents = player.Resolve<IAgentService>();
            var perks = player.Resolve<IPerkService>();
            var food = player.Resolve<IResourceAccountService>().Center;
            // The food is added so that the 75 taken below can be taken in full.
            food.AddAsMuchAsPossible(ResourceType.Food, 100);

            // resources: Enough Food takes 75 food; the effects are listed without being applied
            var enoughFood = Show(events, EventId.EnoughFood);
            var amount = food.Amount(ResourceType.Food);
            // The effect is matched by its type name because its class is not referenced from
            // here.
            Assert.Contains(enoughFood.GetEffects(EventOption.One), effect => effect.GetType().Name == "RemoveAmountFromStorageEffect");
            // Listing the effects must leave the storage as it was.
            Assert.Equal(amount, food.Amount(ResourceType.Food));
            enoughFood.ChooseOption(EventOption.One);
            // The second choice must not apply the effects again: only 75 is removed in total.
            enoughFood.ChooseOption(EventOption.One);
            Assert.Equal(amount - 75, food.Amount(ResourceType.Food), 3);

            // perks and their modifiers: Filling Crops' second option adds its perk
            Assert.False(perks.IsActive(PerkType.FillingCrops));
            Show(events, EventId.FillingCrops).ChooseOption(EventOption.Two);
            Assert.True(perks.IsActive(PerkType.FillingCrops));

            // agents: a new group joins the tribe, two and one for every five members
            var count = agents.ActiveAgents.Count;
            Show(events, EventId.NewGroup1).ChooseOption(EventOption.One);
            // The new agents are counted after a further tick.
            player.RunTicks(1);
            // Integer division: with 6 agents the tribe grows to 6 + 2 + 1 = 9.
            Assert.Equal(count + 2 + count / 5, agents.ActiveAgents.Count);
        }

        [Fact]
        public void EventShownTooRecentlyIsNotShownAgain()
        {
            var player = Boot();
            var events = player.Resolve<IEventService>();
            // Single fails unless exactly one loaded event has the id.
            var fallenExplorer = events.Events.Single(evt => evt.EventDefinition.Id == EventId.FallenExplorer);
            var panic = events.Events.Single(evt => evt.EventDefinition.Id == EventId.PanicEvent);
            // the definitions' cooldown and fires-only-once, as an asset sets them
            JsonUtility.FromJsonOverwrite("{\"cooldown\": 100}", fallenExplorer.EventDefinition);
            // FromJsonOverwrite sets only the named field and leaves the other fields of the
            // definition as they were.
            JsonUtility.FromJsonOverwrite("{\"firesOnlyOnce\": true}", panic.EventDefinition);
            // Initialize moves the round to 3000 without running ticks, late enough for the
            // event's time conditions.
            player.Tick.Initialize(3000);
            Assert.True(fallenExplorer.ConditionsFulfilled);

            events.ShowEvent(EventId.FallenExplorer);
            // Returns whether a panic event was shown; this showing starts the panic cooldown and
            // uses up the once-only event.
            Assert.True(events.ShowRandomPanicEvent());
            player.Tick.Initialize(3099);
            // 3099 is 99 ticks after the showing, still inside the cooldown of 100.
            Assert.False(fallenExplorer.ConditionsFulfilled);
            player.Tick.Initialize(3100);
            // At exactly 100 ticks after the showing the cooldown is over, so the boundary is
            // inclusive.
            Assert.True(fallenExplorer.ConditionsFulfilled);
            // The once-only flag keeps it unavailable, whatever the time.
            Assert.False(panic.ConditionsFulfilled);
            // No panic event has its conditions fulfilled any more.
            Assert.False(events.ShowRandomPanicEvent());
            // 3100 - 3000 = 100 rounds since the last panic event.
            Assert.Equal(100, events.TimeSinceLastShown(EventType.Panic));
        }

        [Fact]
        public void ScheduledEventComesAtItsTickOnlyIfItsConditionsHold()
        {
            var player = Boot();
            var events = player.Resolve<IEventService>();
            var scheduler = player.Resolve<IScheduledEventService>();
            var food = player.Resolve<IResourceAccountService>().Center;

            // A delay of zero shows the event at once, without a tick being run.
            scheduler.ScheduleEventInTicks(EventId.FallenExplorerContinuation, 0);
            Assert.True(events.WasShown(EventId.FallenExplorerContinuation));

            // With no food, NotEnoughFood's conditions hold and EnoughFood's do not.
            food.RemoveAll(ResourceType.Food);
            scheduler.ScheduleEventInTicks(EventId.EnoughFood, 2);
            scheduler.ScheduleEventInTicks(EventId.NotEnoughFood, 2);
            player.RunTicks(1);
            // One tick after scheduling a delay of 2, nothing is due yet.
            Assert.False(events.WasShown(EventId.NotEnoughFood));
            player.RunTicks(1);
            Assert.True(events.WasShown(EventId.NotEnoughFood));
            // Both were due on the second tick, but only the one whose conditions hold was shown.
            Assert.False(events.WasShown(EventId.EnoughFood));

            // A negative delay is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => scheduler.ScheduleEventInTicks(EventId.EnoughFood, -1));
            // The first enum value with no loaded definition; First throws if every id has one.
            var withoutDefinition = Enum.GetValues<EventId>().First(id => events.Events.All(evt => evt.EventDefinition.Id != id));
            Assert.Throws<KeyNotFoundException>(() => events.ShowEvent(withoutDefinition));
        }

        // ---- notifications ----

        [Fact]
        public void NotificationsAppearWhileTheirConditionsHoldAndGoAwayAfterTheirDisplayTime()
        {
            var player = Boot();
            var notifications = player.Resolve<INotificationService>();
            var added = new List<INotification>();
            // Every added notification is recorded, including ones that are removed later.
            notifications.ActiveNotifications.ObserveAdd().Subscribe(add => added.Add(add.Value));

            // triggered at tick 100 while the tribe lacks the buildings
            JumpTo(player, 100);
            // The jump runs round 100, and the tribe has none of these buildings yet.
            Assert.Contains(added, n => n.Definition.Id == NotificationId.BuildLumberCamps);
            Assert.Contains(added, n => n.Definition.Id == NotificationId.BuildHuntersHalls);
            Assert.Contains(added, n => n.Definition.Id == NotificationId.BuildTents);

            // regular: low wood, shown again after its cooldown while the wood stays low; triggered: a starved agent
            player.Resolve<IResourceAccountService>().Center.RemoveAll(ResourceType.Wood);
            // The starvation reason is what selects the StarvationDisappearance notification.
            player.Resolve<IAgentService>().AliveAgents.First().Disappear(DisappearingReason.Starvation);
            player.RunTicks(1);
            // Exactly one LowWood notification is active after the tick.
            var lowWood = Assert.Single(notifications.ActiveNotifications, n => n.Definition.Id == NotificationId.LowWood);
            var starvation = Assert.Single(notifications.ActiveNotifications, n => n.Definition.Id == NotificationId.StarvationDisappearance);

            // The tick count is LowWood's display time, which is long enough for both
            // notifications to expire.
            player.RunTicks(lowWood.Definition.DisplayTimeInTicks);
            Assert.DoesNotContain(lowWood, notifications.ActiveNotifications);
            Assert.DoesNotContain(starvation, notifications.ActiveNotifications);
            var lowWoods = added.Where(n => n.Definition.Id == NotificationId.LowWood).Select(n => n.ShownAtTick).ToList();
            // LowWood was added exactly twice in the window: at its first showing and again one
            // cooldown later. The second showing fell within the display time that was run, so the
            // cooldown is no longer than that display time.
            Assert.Equal(new[] { lowWood.ShownAtTick, lowWood.ShownAtTick + lowWood.Definition.Cooldown }, lowWoods);
        }

        [Fact]
        public void NotificationFiringOnlyOnceComesOnce_AtMostFiveAreActive()
        {
            var player = Boot();
            var notifications = player.Resolve<INotificationService>();
            var lowWood = notifications.NotificationBlueprints.Single(b => b.Id == NotificationId.LowWood);
            // The flag is set on the shared definition, so every later LowWood check sees it.
            JsonUtility.FromJsonOverwrite("{\"firesOnlyOnce\": true}", lowWood.Definition);
            var added = new List<INotification>();
            notifications.ActiveNotifications.ObserveAdd().Subscribe(add => added.Add(add.Value));

            player.Tick.Initialize(200);
            player.Resolve<IResourceAccountService>().Center.RemoveAll(ResourceType.Wood);
            // One tick more than the cooldown: enough for a second showing if the flag did not
            // stop it.
            player.RunTicks(lowWood.Definition.Cooldown + 1);
            Assert.Single(added, n => n.Definition.Id == NotificationId.LowWood);

            var blueprints = notifications.NotificationBlueprints.Take(6).ToList();
            // Shown directly, without any condition checks.
            blueprints.ForEach(notifications.ShowNotification);
            Assert.Equal(5, notifications.ActiveNotifications.Count);
            // Newest first and the oldest dropped: showing b0 to b5 in order leaves b5, b4, b3,
            // b2, b1.
            Assert.Equal(blueprints.Skip(1).Reverse().Select(b => b.Id), notifications.ActiveNotifications.Select(n => n.Definition.Id));
        }

        // ---- achievements ----

        [Fact]
        public void AchievementsUnlockByTheirDefinitionsAndStayUnlockedInANewRun()
        {
            var player = Boot();
            var achievements = player.Resolve<IAchievementService>();
            // The fresh data folder holds no unlocks.
            Assert.DoesNotContain(achievements.Achievements, achievement => achievement.Unlocked);

            // The rename, the early Finish and the won run below are the actions whose unlocks are
            // checked.
            player.Resolve<IAgentService>().AliveAgents.First().Name = "Reeglob";
            player.Resolve<ITutorialsService>().Finish();
            // Jumping to the game-over tick ends the run, and the run counts as won.
            JumpTo(player, GameSettings.GetGameOverInTicks(player.Resolve<Balancing>()));
            Assert.Equal(SuccessStatus.Won, player.Resolve<IGameService>().SuccessStatus);

            var unlocked = new[] { AchievementId.ReeglobDingdong, AchievementId.StopPokingMe, AchievementId.TheTribeSurvived, AchievementId.StartingSix };
            Assert.All(unlocked, id => Assert.True(achievements.IsUnlocked(id)));

            // Boot disposes the player but keeps the data folder, so the unlocks are read back
            // from it.
            player = Boot();
            achievements = player.Resolve<IAchievementService>();
            Assert.All(unlocked, id => Assert.True(achievements.IsUnlocked(id)));
            // Unlocks from the earlier run carry over, but nothing new is unlocked by starting
            // again.
            Assert.False(achievements.IsUnlocked(AchievementId.StrengthInNumbers));
        }

        [Fact]
        public void AchievementsUnlockOnlyWhenTheirWholeConditionHolds()
        {
            var player = Boot();
            var achievements = player.Resolve<IAchievementService>();
            var agents = player.Resolve<IAgentService>();
            var tutorials = player.Resolve<ITutorialsService>();

            // Strength in Numbers: at its number of alive agents (set to the tribe's size here)
            var strengthInNumbers = player.Scene.ResolveAll(typeof(IAchievementDefinition)).OfType<StrengthInNumbersAchievementDefinition>().Single();
            // The threshold is set one above the tribe's alive count, so the next tick must not
            // unlock it.
            JsonUtility.FromJsonOverwrite($"{{\"numberOfRequiredAgents\": {agents.AliveAgents.Count + 1}}}", strengthInNumbers);
            player.RunTicks(1);
            Assert.False(achievements.IsUnlocked(AchievementId.StrengthInNumbers));
            JsonUtility.FromJsonOverwrite($"{{\"numberOfRequiredAgents\": {agents.AliveAgents.Count}}}", strengthInNumbers);
            player.RunTicks(1);
            // A count equal to the threshold is enough, so the check is inclusive.
            Assert.True(achievements.IsUnlocked(AchievementId.StrengthInNumbers));

            // Stop Poking Me: only when the tutorial is closed at its first step
            tutorials.Continue();
            // Continue has already moved the tutorial past its first step, so this Finish does not
            // count.
            tutorials.Finish();
            Assert.False(achievements.IsUnlocked(AchievementId.StopPokingMe));

            // Starting Six: a won run, but one of the first six agents is gone
            agents.FindById(1).Value.Disappear(DisappearingReason.Default);
            // The agent with id 1 is one of the first six and is now gone, so the win alone is not
            // enough for StartingSix.
            JumpTo(player, GameSettings.GetGameOverInTicks(player.Resolve<Balancing>()));
            Assert.True(achievements.IsUnlocked(AchievementId.TheTribeSurvived));
            Assert.False(achievements.IsUnlocked(AchievementId.StartingSix));
        }

        [Fact]
        public void ThroughTheLongNightUnlocksWhenTheScheduledEclipseEnds()
        {
            var player = Boot();
            var achievements = player.Resolve<IAchievementService>();
            var eclipse = player.Resolve<IDisasterService>().DisasterEndTicks.Single(end => end.Item1 == DisasterType.Eclipse).Item2;

            // The round before the Eclipse's end is run while the disaster is still current.
            JumpTo(player, eclipse - 1);
            Assert.Equal(DisasterType.Eclipse, player.Resolve<IDisasterService>().CurrentDisaster.Value);
            Assert.False(achievements.IsUnlocked(AchievementId.ThroughTheLongNight));
            player.RunTicks(1);
            // The unlock comes on the tick at which the Eclipse ends.
            Assert.True(achievements.IsUnlocked(AchievementId.ThroughTheLongNight));
        }

        // ---- tutorials ----

        [Fact]
        public void TutorialStepsAdvanceAsTheirConditionsAreMet_FinishOrTheLastStepEndsIt_StartBeginsAgain()
        {
            var player = Boot();
            var tutorials = player.Resolve<ITutorialsService>();
            var tutorial = tutorials.ActiveTutorial;
            ITutorial finished = null;
            // The handler keeps the finished instance so it can be compared by reference.
            tutorials.OnActiveTutorialFinished += t => finished = t;
            Assert.Equal(TutorialId.EarlyGameBasics, tutorial.Id);
            Assert.Equal(TutorialStepId.EarlyGameBasics_Stockpile, tutorial.CurrentStep.Id);
            Assert.False(tutorial.CurrentStep.AllConditionsFulfilled);

            // AutoPlay places a stockpile
            for (var i = 0; i < 60 && !tutorial.CurrentStep.AllConditionsFulfilled; i++)
            {
                // AutoPlay runs up to 60 ticks and stops as soon as the stockpile step's
                // conditions hold; the next assertion fails if 60 ticks are not enough.
                player.RunTicks(1);
            }
            Assert.True(tutorial.CurrentStep.AllConditionsFulfilled);
            tutorials.Continue();
            Assert.Equal(TutorialStepId.EarlyGameBasics_Granary, tutorial.CurrentStep.Id);
            // Finish ends the tutorial early: the handler gets this same instance and no tutorial
            // stays active.
            tutorials.Finish();
            Assert.Same(tutorial, finished);
            Assert.Null(tutorials.ActiveTutorial);
            Assert.False(tutorial.Active);

            // Reset, so the second ending must raise the handler again.
            finished = null;
            // Start reuses the same tutorial instance and resets it to step 0.
            tutorials.Start(TutorialId.EarlyGameBasics);
            Assert.Same(tutorial, tutorials.ActiveTutorial);
            Assert.True(tutorial.Active);
            Assert.Equal(0, tutorial.CurrentStep.Index);
            // The loop ends only if each Continue moves on by one step, whatever that step's
            // conditions.
            while (!tutorial.IsLastStep)
            {
                tutorials.Continue();
            }
            // the outro shows only a text
            Assert.Equal(TutorialStepId.EarlyGameBasics_Outro, tutorial.CurrentStep.Id);
            Assert.True(tutorial.CurrentStep.AllConditionsFulfilled);
            // Continue on the last step ends the tutorial, as Finish does.
            tutorials.Continue();
            Assert.Same(tutorial, finished);
            Assert.Null(tutorials.ActiveTutorial);
        }

        // ---- starting choices ----

        [Fact]
        public void NewRunStartsWithTheSelectedStartingChoice_UnknownOptionChangesNothing()
        {
            // a first run already shows the choice: the run count counts it
            var player = Boot(startingChoice: "MoreMembers");
            // The MoreMembers run's agent count and stone are the baselines for the FewerMembers
            // run below.
            var agents = player.Resolve<IAgentService>().AliveAgents.Count;
            var stone = player.Resolve<IResourceAccountService>().Center.Amount(ResourceType.Stone);
            // Assert.Contains with a predicate needs only one center forest position to be hidden
            // in this run.
            Assert.Contains(CenterForest(player), player.Resolve<ITileExplorationService>().HiddenPositions.Contains);

            // the next run: an unknown option is refused, and the run waits for an option without a tick
            var log = new CapturingLogger();
            // The logger is swapped so the warning can be read, and the finally block puts Unity's
            // logger back even if the call throws.
            RALVALOR.Core.Util.Logging.Logger.Instance = log;
            try
            {
                player.EnterMainScene("NoSuchOption");
            }
            finally
            {
                RALVALOR.Core.Util.Logging.Logger.Instance = Debug.unityLogger;
            }
            // One frame is run without a tick: the scene waits for an option.
            player.RunFrame();
            Assert.Contains(log.Warnings, line => line.Contains("No option with id NoSuchOption found"));
            Assert.Equal(0, player.Tick.Round);
            // No tick and no agents until a valid option is selected.
            Assert.Empty(player.Resolve<IAgentService>().AliveAgents);

            player.Resolve<IStartingChoiceService>().SelectOption("FewerMembers");
            player.RunTicks(1);
            // Compared with the MoreMembers run: three fewer agents and 100 more stone.
            Assert.Equal(agents - 3, player.Resolve<IAgentService>().AliveAgents.Count);
            Assert.Equal(stone + 100, player.Resolve<IResourceAccountService>().Center.Amount(ResourceType.Stone));
            // its delayed effect, once the map exists: the forest of the center is revealed
            var forest = CenterForest(player);
            Assert.NotEmpty(forest);
            Assert.DoesNotContain(forest, player.Resolve<ITileExplorationService>().HiddenPositions.Contains);
        }

        // ---- intro cut scene ----

        [Fact]
        public void NewRunPlaysTheIntroCutSceneUntilSkippedBeforeTheMapStarts()
        {
            var player = Boot();
            // the next run, watched from the entry into its scene (before the scene's first frame)
            var agentsWhenSkipped = -1;
            // The handler is registered on the project-level loader and runs when the next scene
            // is entered, so the services it resolves belong to the new run.
            player.Project.Resolve<ISceneLoader>().OnSceneEnter += _ =>
            {
                var intro = player.Resolve<IIntroCutSceneService>();
                // Skip throws while the intro has not started playing yet.
                Assert.Throws<InvalidOperationException>(() => intro.Skip());
                // ObserveOnMainThread delays the callback until after the skip, so the count
                // reflects the moment right after it.
                intro.OnIntroCutScenePlayedAsObservable().ObserveOnMainThread() // after the player's skip
                    .Subscribe(_ => agentsWhenSkipped = player.Resolve<IAgentService>().AliveAgents.Count);
            };

            player.EnterMainScene();
            // No agents existed when the intro ended, so the map starts only after it.
            Assert.Equal(0, agentsWhenSkipped);
            Assert.NotEmpty(player.Resolve<IAgentService>().AliveAgents);
            // A second skip after the intro has played also throws.
            Assert.Throws<InvalidOperationException>(() => player.Resolve<IIntroCutSceneService>().Skip());
        }

        /// <summary>
        /// The positions of the center quadrant's forest tiles, collected into a set so they can be
        /// looked up.
        /// </summary>
        private static HashSet<Position> CenterForest(GamePlayer player) =>
            player.Resolve<ITileService>().GetForQuadrant(QuadrantId.Center)
                .Where(tile => tile.Type == TileType.Forest)
                .Select(tile => tile.Position)
                .ToHashSet();

        // Sets the tick to one before the given round and runs that round's tick.
        private static void JumpTo(GamePlayer player, int round)
        {
            // Rounds between the old tick and the target are never run, so anything due in them
            // does not happen. For example, JumpTo(100) sets round 99 and then runs round 100.
            player.Tick.Initialize(round - 1);
            player.RunTicks(1);
        }

        // The ticks at which the regular event service shows its events in the current timespan.
        private static List<int> RegularEventSchedule(GamePlayer player)
        {
            // Save writes the current timespan to the repository so that its schedule can be read
            // back.
            player.Resolve<IRegularEventService>().Save();
            // Sorted, so that index 0 is the earliest scheduled tick.
            return player.Resolve<IRegularEventTimespanRepository>().FindOne().Value.ScheduledEvents.OrderBy(round => round).ToList();
        }

        /// <summary>
        /// Returns the event that fired during ShowEvent, or null if none fired synchronously.
        /// </summary>
        private static IEvent Show(IEventService events, EventId id)
        {
            IEvent shown = null;
            EventTriggeredHandler handler = evt => shown = evt;
            events.OnTriggered += handler;
            events.ShowEvent(id);
            // The handler is removed so that later showings do not overwrite the returned event.
            events.OnTriggered -= handler;
            return shown;
        }

        private class CapturingLogger : UnityEngine.ILogger
        {
            public readonly List<string> Warnings = new List<string>();

            public void Log(LogType logType, object message)
            {
                // Only warnings are kept, as text; messages of every other log type are dropped.
                if (logType == LogType.Warning)
                {
                    Warnings.Add(message.ToString());
                }
            }
        }
    }
}
