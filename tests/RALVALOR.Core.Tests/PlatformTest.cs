/*
 * Drives a booted game through its resolved services and checks that settings persist, how windows
 * and selection interact, map modes, lighting, telemetry lines, Sentry reporting and sound posts.
 * Each test calls Boot to get a player, resolves services from it, changes tags or runs ticks, and
 * then asserts on service state or on console output. LogCapture redirects Console.Out and
 * Console.Error into one buffer, so it is created before Boot to catch launch telemetry and
 * disposed to restore the console. Tests that compare two starts call
 * ReadPlayerPrefsFromFileAtNextStart between their Boot calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Camera;
using RALVALOR.Core.DistributionPlatform;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Persistence.Autosave;
using RALVALOR.Core.Scenes;
using RALVALOR.Core.UI;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util.CrashReporting;
using RALVALOR.Core.Util.Logging;
using Sentry;
using UnityEngine;
using Xunit;

namespace RALVALOR.Core.Tests
{
    // Settings and UI state, telemetry, crash reporting and distribution platform, audio, each through the started game
    // and the stand-ins behind it.
    public class PlatformTest : GameTest
    {
        // Settings and UI state
        [Fact]
        public void SettingsAreKeptAcrossStartsAndSelectionDrivesTheUi()
        {
            var player = Boot();
            player.Resolve<IAutoSaveOptionRepository>().SetAutoSaveOption(AutoSaveOption.EveryFiveDays);
            var prefs = player.Resolve<IPlayerPrefsRepository>();
            prefs.SetInt(PlayerPrefsKey.SelectedGameLanguage, (int) Language.German);
            // Save is what makes the language value available when the second start reads the
            // prefs back.
            prefs.Save();

            var ui = player.Resolve<IUIElementService>();
            var agent = player.Resolve<IAgentService>().AliveAgents.First();
            // Selection is made only by adding the Selected tag, and the selected-agent service
            // and its window are expected to follow that tag.
            agent.Tags.Add(Tag.Selected);
            Assert.Same(agent, player.Resolve<ISelectedAgentService>().SelectedAgent.Value);
            Assert.True(ui.IsVisible(UIElementId.AgentSelectedWindow));
            // This works in the reverse direction: hiding the window is expected to clear the
            // agent selection.
            ui.HideUiElement(UIElementId.AgentSelectedWindow);
            Assert.False(player.Resolve<ISelectedAgentService>().SelectedAgent.IsPresent);

            var mapModes = player.Resolve<IMapModeService>();
            var fire = player.Resolve<IBuildingService>().GetBuildingsOfType<TheFire>().Single();
            fire.Tags.Add(Tag.Selected);
            Assert.True(ui.IsVisible(UIElementId.BuildingSelectedWindow));
            Assert.True(mapModes.IsEnabled(MapMode.Lighting));
            mapModes.ToggleMapMode(MapMode.Interactions);
            Assert.True(mapModes.IsEnabled(MapMode.Interactions));

            // The second start must keep the persisted options, but map modes and window
            // visibility are expected to start fresh.
            ReadPlayerPrefsFromFileAtNextStart();
            player = Boot();

            Assert.Equal(AutoSaveOption.EveryFiveDays, player.Resolve<IAutoSaveOptionRepository>().SelectedAutoSaveOption);
            Assert.Equal((int) Language.German, player.Resolve<IPlayerPrefsRepository>().GetInt(PlayerPrefsKey.SelectedGameLanguage));
            Assert.False(player.Resolve<IMapModeService>().IsEnabled(MapMode.Interactions));
            Assert.False(player.Resolve<IUIElementService>().IsVisible(UIElementId.BuildingSelectedWindow));
        }

        [Fact]
        public void UiElementsReplaceEachOtherUnlessLockedAndEscapeClosesTheLast()
        {
            var ui = Boot().Resolve<IUIElementService>();

            // Opening a second window closes the first one, and LastOpenedUiElement tracks the
            // most recent.
            ui.ShowUiElement(UIElementId.AgentsWindow);
            ui.ToggleUiElement(UIElementId.BuildingWindow);
            Assert.False(ui.IsVisible(UIElementId.AgentsWindow));
            Assert.Equal(UIElementId.BuildingWindow, ui.LastOpenedUiElement);

            // While BuildingWindow cannot be toggled, it ignores its own toggle and also keeps
            // AgentsWindow from replacing it.
            ui.SetCanBeToggled(UIElementId.BuildingWindow, false);
            ui.ToggleUiElement(UIElementId.BuildingWindow);
            ui.ShowUiElement(UIElementId.AgentsWindow);
            Assert.True(ui.IsVisible(UIElementId.BuildingWindow));
            Assert.False(ui.IsVisible(UIElementId.AgentsWindow));

            // Toggling is enabled again first, and then TryHideLastUiElement returns true because
            // it closed BuildingWindow.
            ui.SetCanBeToggled(UIElementId.BuildingWindow, true);
            Assert.True(ui.TryHideLastUiElement());
            Assert.False(ui.IsVisible(UIElementId.BuildingWindow));

            ui.ShowUiElement(UIElementId.SpiritualUpgrades);
            // Choosing green replaces the red choice, and hiding the parent SpiritualUpgrades also
            // hides the open child.
            ui.ShowUiElement(UIElementId.SpiritualUpgrades_ChooseRed);
            ui.ShowUiElement(UIElementId.SpiritualUpgrades_ChooseGreen);
            Assert.False(ui.IsVisible(UIElementId.SpiritualUpgrades_ChooseRed));
            ui.HideUiElement(UIElementId.SpiritualUpgrades);
            Assert.False(ui.IsVisible(UIElementId.SpiritualUpgrades_ChooseGreen));

            // The loading screen cannot be closed this way, so the call returns false and the
            // screen stays visible.
            ui.ShowUiElement(UIElementId.LoadingScreen);
            Assert.False(ui.TryHideLastUiElement());
            Assert.True(ui.IsVisible(UIElementId.LoadingScreen));
        }

        [Fact]
        public void SelectingABuildingShowsItsAreaAndOnlyALightBuildingKeepsTheLightingMapMode()
        {
            var player = Boot();
            var mapModes = player.Resolve<IMapModeService>();
            var buildings = player.Resolve<IBuildingService>();
            var fire = buildings.GetBuildingsOfType<TheFire>().Single();
            // The round limit of 20 stops the loop if no building with an area ever appears, and
            // First then throws instead of the test hanging.
            while (!buildings.GetBuildingsOfType<IHasBuildingArea>().Any() && player.Tick.Round < 20)
            {
                player.RunTicks(1); // AutoPlay places the first camps
            }
            var camp = buildings.GetBuildingsOfType<IHasBuildingArea>().First();
            var campArea = camp.Area.Positions.Select(player.Resolve<ITileService>().Get).ToList();
            var shown = new HashSet<ITile>();
            // Each tile of the camp area reports status changes, so the set always holds the tiles
            // whose area is currently shown.
            campArea.ForEach(tile => tile.BuildingArea.OnStatusChanged += isShown =>
            {
                if (isShown) shown.Add(tile);
                else shown.Remove(tile);
            });

            camp.Tags.Add(Tag.Selected);
            // Every tile of the camp area is shown, and Lighting stays off because a camp is not a
            // light building.
            Assert.Equal(campArea.Count, shown.Count);
            Assert.False(mapModes.IsEnabled(MapMode.Lighting));

            // Selecting the fire deselects the camp, which hides its whole area again, and
            // switches Lighting on.
            fire.Tags.Add(Tag.Selected);
            Assert.Empty(shown);
            Assert.DoesNotContain(Tag.Selected, camp.Tags.Tags);
            Assert.True(mapModes.IsEnabled(MapMode.Lighting));

            // Clearing the selection turns Lighting off and closes the building window.
            player.Resolve<ISelectedBuildingService>().ClearSelection();
            Assert.False(mapModes.IsEnabled(MapMode.Lighting));
            Assert.False(player.Resolve<IUIElementService>().IsVisible(UIElementId.BuildingSelectedWindow));
        }

        [Fact]
        public void GraphicsProfileFollowsTheTimeOfDay()
        {
            var player = Boot();
            // The same sunlight object is read again after the tick, so the test expects the
            // profile to be updated in place rather than replaced.
            var sunlight = player.Resolve<IGraphicsProfilesService>().EffectiveProfile.Sunlight;
            Assert.True(sunlight.Active);
            Assert.Equal(0.2f, sunlight.Intensity);

            player.Tick.Initialize(99); // the last tick of the night
            // The one tick crosses into day, which raises the intensity from 0.2 to 0.6 and sets
            // the warm color.
            player.RunTicks(1);
            Assert.Equal(0.6f, sunlight.Intensity);
            Assert.Equal(new Color(1f, 0.75f, 0.55f, 1f), sunlight.Color);
        }

        // Telemetry, crash reporting and distribution platform
        [Fact]
        public void RunTelemetryIsSentToTheBackendWithoutSteamOrSentry()
        {
            using var log = new LogCapture();
            var player = Boot();

            // One launch event and one run start are expected, and the first day event carries the
            // same RunID as the run start.
            Assert.Single(log.Telemetry("GameLaunched"));
            var started = log.Telemetry("RunStarted").Single();
            var day = log.Telemetry("RunStartOfDay").Single();
            Assert.Equal(1, (int) day["Day"]);
            Assert.Equal((string) started["RunID"], (string) day["RunID"]);
            // No distribution platform is set. The crash reporter is still the Sentry one, but the
            // SDK stays disabled until SentrySdk.Init is called.
            Assert.Equal(GameDistributionPlatform.None, IDistributionPlatformService.DistributionPlatform);
            Assert.IsType<SentryCrashReporter>(player.Resolve<ICrashReporter>());
            Assert.False(SentrySdk.IsEnabled);

            // Starting one tick before the day boundary makes the single tick emit the day 2
            // event.
            player.Tick.Initialize(Time.Tick.TicksPerDay - 1);
            player.RunTicks(1);
            Assert.Equal(2, (int) log.Telemetry("RunStartOfDay").Last()["Day"]);
            // Ending the run yourself is reported as GaveUp, with the same RunID and UserID as the
            // run start.
            player.Resolve<IGameService>().EndRun();

            var ended = log.Telemetry("RunEnded").Single();
            Assert.Equal("GaveUp", (string) ended["Status"]);
            Assert.Equal((string) started["RunID"], (string) ended["RunID"]);
            Assert.Equal((string) started["UserID"], (string) ended["UserID"]);
            // Playtime arrives as a string, so it is parsed with the invariant culture to avoid a
            // decimal comma breaking the check.
            Assert.True(float.Parse((string) ended["RunPlaytimeInSeconds"], System.Globalization.CultureInfo.InvariantCulture) > 0);
        }

        [Fact]
        public void AnExceptionInAnAgentsTickIsReportedToSentryAndThrottled_ReportingOutlivesTheMainScene()
        {
            using var log = new LogCapture();
            var player = Boot();
            var reportedRounds = new List<int>();
            var reportedAfterTheScene = new List<Exception>();
            // BeforeSend returns null, so every event is dropped after it is recorded. Session
            // tracking and client reports are switched off so they add no traffic of their own.
            using (SentrySdk.Init(options =>
                   {
                       options.Dsn = "https://public@sentry.example.invalid/1";
                       options.AutoSessionTracking = false;
                       options.SendClientReports = false;
                       options.SetBeforeSend(evt =>
                       {
                           if (evt.Exception is FailingBehaviourException) reportedRounds.Add(player.Tick.Round);
                           if (evt.Exception is InvalidOperationException) reportedAfterTheScene.Add(evt.Exception);
                           return null;
                       });
                   }))
            {
                var agent = player.Resolve<IAgentService>().AliveAgents.First();
                // The behaviour throws on every tick, so each of the next 25 rounds fails for this
                // agent.
                agent.Initialize(new FailingBehaviour());
                var startRound = player.Tick.Round;

                player.RunTicks(25);

                // Reports are throttled to the first three failures and then to rounds divisible
                // by 20. With startRound 0, rounds 1 to 25 fail and the rounds reported are 1, 2,
                // 3 and 20.
                var failedRounds = Enumerable.Range(startRound + 1, 25).ToList();
                var expected = failedRounds.Take(3).Concat(failedRounds.Skip(3).Where(round => round % 20 == 0));
                Assert.Equal(expected, reportedRounds);
                // Every failure is still logged by WorldService, and the game keeps ticking
                // despite them.
                Assert.Equal(25, log.Lines.Count(line => line.Contains("[WorldService]") && line.Contains(FailingBehaviourException.Text)));
                Assert.Equal(startRound + 25, player.Tick.Round);

                // the crash reporter lives in the project context and outlives the Main scene
                player.Project.Resolve<ISceneLoader>().LoadMainMenuScene();
                LoggerFactory.GetLogger(typeof(PlatformTest)).LogException(new InvalidOperationException("after the Main scene"));
                Assert.Single(reportedAfterTheScene);
            }
        }

        [Fact]
        public void UserIsKeptAndRunsAreCountedAcrossStarts()
        {
            using var log = new LogCapture();
            Boot();
            ReadPlayerPrefsFromFileAtNextStart();
            Boot();

            // Across two starts the UserID stays the same, while the SessionID and RunID are new
            // and RunCount goes up by one.
            var launches = log.Telemetry("GameLaunched").ToList();
            var runs = log.Telemetry("RunStarted").ToList();
            Assert.Equal(2, launches.Count);
            Assert.Equal((string) launches[0]["UserID"], (string) launches[1]["UserID"]);
            Assert.NotEqual((string) launches[0]["SessionID"], (string) launches[1]["SessionID"]);
            Assert.Equal((int) runs[0]["RunCount"] + 1, (int) runs[1]["RunCount"]);
            Assert.NotEqual((string) runs[0]["RunID"], (string) runs[1]["RunID"]);
        }

        // Audio
        [Fact]
        public void SelectionAndNotificationActionsPostTheirSoundsAndMoveTheCameraOnlyToAPosition()
        {
            using var log = new LogCapture();
            var player = Boot();
            var agents = player.Resolve<IAgentService>().AliveAgents.Take(2).ToList();
            var requests = new List<CameraRepositionRequest>();
            player.Resolve<ICameraRepositionService>().OnRepositioned += requests.Add;
            var actions = player.Resolve<INotificationActions>();
            var fire = player.Resolve<IBuildingService>().GetBuildingsOfType<TheFire>().Single();

            // Each selection posts a Select sound.
            agents[0].Tags.Add(Tag.Selected);
            agents[1].Tags.Add(Tag.Selected);
            // A null position must produce no camera request, so only the move to the fire's
            // center is recorded, in Fast mode.
            actions.MoveCameraTo(null);
            actions.MoveCameraTo(fire.Center);
            actions.ShowUiElement(UIElementId.TribeWindow);

            var request = Assert.Single(requests);
            Assert.Equal(fire.Center, request.Position);
            Assert.Equal(CameraRepositionMode.Fast, request.Mode);
            Assert.True(player.Resolve<IUIElementService>().IsVisible(UIElementId.TribeWindow));
            // The whole sequence of sound posts is compared in order. Other console lines are
            // filtered out by the prefix.
            Assert.Equal(new[]
                {
                    "[Fabric] PlaySound UI/Button/MenuOpen", "[Fabric] PlaySound UI/Button/Select",
                    "[Fabric] PlaySound UI/Button/Select", "[Fabric] PlaySound UI/Button/MenuOpen"
                },
                log.Lines.Where(line => line.StartsWith("[Fabric]")));
        }

        // As a new process would: the next start reads the player prefs from their file, not from memory.
        private static void ReadPlayerPrefsFromFileAtNextStart()
        {
            // The original path is restored before returning, so the next start uses the same
            // location the earlier start saved to.
            var dataPath = Application.persistentDataPath;
            Application.persistentDataPath = Path.Combine(dataPath, "elsewhere");
            PlayerPrefs.HasKey(string.Empty);
            Application.persistentDataPath = dataPath;
        }

        /// <summary>
        /// Text is shared with the log check, which counts the lines that carry this message.
        /// </summary>
        private class FailingBehaviourException : Exception
        {
            public const string Text = "behaviour failed on purpose";

            public FailingBehaviourException() : base(Text)
            {
            }
        }

        /// <summary>
        /// Tick throws on every call, and Abort does nothing because there is no state to clean up.
        /// </summary>
        private class FailingBehaviour : IContextualizedBehaviour
        {
            public void Tick(Time.Tick tick) => throw new FailingBehaviourException();

            public void Abort()
            {
            }
        }

        // Captures what the game and the stand-ins write to the console.
        private class LogCapture : IDisposable
        {
            /// <summary>
            /// The original writers are kept so that Dispose can restore them. Output and error
            /// share one writer, so lines stay in the order they were written.
            /// </summary>
            private readonly TextWriter _out = Console.Out;
            private readonly TextWriter _error = Console.Error;
            private readonly StringWriter _writer = new StringWriter();

            public LogCapture()
            {
                Console.SetOut(_writer);
                Console.SetError(_writer);
            }

            /// <summary>
            /// The whole buffer is split again on each access, so callers see everything written so
            /// far. A final newline leaves an empty last entry.
            /// </summary>
            public IEnumerable<string> Lines => _writer.ToString().Split(Environment.NewLine);

            /// <summary>
            /// A telemetry line is the prefix followed by JSON. For example, a line of "[AccelByte]
            /// ralvalor.RunEnded " followed by an object yields that object. Text after the prefix
            /// that is not valid JSON makes JObject.Parse throw.
            /// </summary>
            public IEnumerable<JObject> Telemetry(string eventName)
            {
                var prefix = $"[AccelByte] ralvalor.{eventName} ";
                return Lines.Where(line => line.StartsWith(prefix)).Select(line => JObject.Parse(line.Substring(prefix.Length)));
            }

            /// <summary>
            /// The console is restored only here, so a capture that is never disposed keeps
            /// swallowing output in later tests.
            /// </summary>
            public void Dispose()
            {
                Console.SetOut(_out);
                Console.SetError(_error);
            }
        }
    }
}
