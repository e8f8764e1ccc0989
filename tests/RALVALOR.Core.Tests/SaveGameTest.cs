/*
 * Saves a booted run, then boots a fresh game with continueRun so that it loads the save, and
 * compares the two; other tests corrupt the save file or check the autosave interval. Before each
 * save the tick is paused, so the saved round cannot change while the save is written. State
 * reduces a game to a text fingerprint: the round, the alive agents, the buildings and the center
 * account's amounts. Two games are then equal when their strings match, and a failure shows a
 * readable difference. SavedAt jumps the clock to a round and runs frames until the paused
 * autosave has finished.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Autosave;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Player;
using Xunit;

namespace RALVALOR.Core.Tests
{
    public class SaveGameTest : GameTest
    {
        [Fact]
        public void SavedRunContinuesInAFreshGameWithTheSameTickAgentsBuildingsAndResources()
        {
            var player = Boot();
            // Twenty ticks give the run state that differs from a fresh boot.
            player.RunTicks(20);
            player.Tick.Pause();
            player.Save();
            var savedRound = player.Tick.Round;
            // the saved run goes on for the one tick that the continued run makes in its first frame
            player.Tick.Resume();
            player.RunFrame();
            // This fingerprint, taken after the extra frame, is what the continued game must
            // reproduce.
            var uninterrupted = State(player);

            // Boot with continueRun starts a second game that loads the save; all assertions below
            // are about this new player.
            var continued = Boot(continueRun: true);

            Assert.Equal(SaveGameStatus.Exists, continued.Resolve<ISaveGameService>().Status.Value);
            // The continued game made one tick in its first frame, so it stands one round past the
            // save.
            Assert.Equal(savedRound + 1, continued.Tick.Round);
            Assert.Equal(uninterrupted, State(continued));
            continued.RunTicks(3);
            // Three more ticks add exactly three rounds, so the loaded clock keeps counting
            // normally.
            Assert.Equal(savedRound + 4, continued.Tick.Round);
        }

        [Fact]
        public void SaveHoldingAnUpgradeThatIsNoLongerConfiguredContinuesWithTheSameState()
        {
            var player = Boot();
            player.RunTicks(20);
            player.Tick.Pause();
            // as a save game of an earlier version holds it
            player.Resolve<ISaveGamePersistenceService>().Persist();
            var upgrades = player.Resolve<IBuildingUpgradeRepository>();
            // An upgrade record of a type with no definition is added to the repository and
            // written into the game data, then saved and awaited.
            upgrades.Save(new BuildingUpgradeDto((BuildingUpgradeType)999, 1));
            upgrades.Write(player.Resolve<ISaveGameService>().SaveGame.GameData);
            player.Await(player.Resolve<ISaveGameService>().SaveAsync());
            player.Tick.Resume();
            player.RunFrame();
            var uninterrupted = State(player);

            var continued = Boot(continueRun: true);

            // The unknown upgrade must be passed over when the save is loaded, with no other
            // change to the state.
            Assert.Equal(uninterrupted, State(continued));
        }

        [Fact]
        public void FloodedTilesAreStillUnderWaterInTheContinuedRun()
        {
            var player = Boot();
            var water = player.Resolve<IWaterService>();
            water.RaiseWaterLevels(0.2f);
            // The flooded area is the number of positions in all water clusters.
            var flooded = water.WaterClusters.Sum(cluster => cluster.Positions.Count);
            player.Tick.Pause();
            player.Save();

            var continued = Boot(continueRun: true);

            // The raise must have flooded something, or the equality below would prove nothing.
            Assert.NotEqual(0, flooded);
            Assert.Equal(flooded, continued.Resolve<IWaterService>().WaterClusters.Sum(cluster => cluster.Positions.Count));
        }

        [Fact]
        public void StabilityAndToleranceKeepTheirBaseValueOverASaveWhileAnOffsetIsActive()
        {
            var player = Boot();
            player.Tick.Pause();
            var stability = player.Resolve<IStabilityService>().Stability;
            var tolerance = player.Resolve<IToleranceService>().Tolerance;
            // Base values of 0 plus offsets of 1 each, which are registered in this first player's
            // modifiers, give visible values of 1.
            stability.Set(0);
            tolerance.Set(0);
            var modifiers = player.Resolve<Modifiers>();
            modifiers.Stability.StabilityOffsetModifications.Add(this, () => 1);
            modifiers.Tolerance.ToleranceOffsetModifications.Add(this, () => 1);
            Assert.Equal(1, stability.Value);
            Assert.Equal(1, tolerance.Value);
            player.Save();

            var continued = Boot(continueRun: true);

            // The continued game must load the base value of 0, not the visible value of 1 that
            // includes the offset.
            Assert.Equal(0, continued.Resolve<IStabilityService>().Stability.BaseValue);
            Assert.Equal(0, continued.Resolve<IToleranceService>().Tolerance.BaseValue);
        }

        [Fact]
        public void TheContinuedRunHoldsTheMedicineDistributionsOfTheSaveOnceAndItsEclipseRitualAddsItsPerk()
        {
            var player = Boot();
            player.Tick.Pause();
            // The distribution count and the green-medicine fear offsets are recorded; loading the
            // save must not add a second copy of either.
            var distributions = player.Resolve<IMedicineDistributionService>().Distributions.Count;
            var greenModifications = GreenMedicineModifications(player);
            player.Save();

            var continued = Boot(continueRun: true);

            Assert.Equal(distributions, continued.Resolve<IMedicineDistributionService>().Distributions.Count);
            Assert.Equal(greenModifications, GreenMedicineModifications(continued));
            var eclipseRituals = continued.Resolve<IEclipseRitualService>();
            // Exactly the ritual's influence cost is added, so that the ritual can start.
            continued.Resolve<IResourceAccountService>().Center.Add(ResourceType.Influence, eclipseRituals.EclipseRitual.CostsInInfluence);
            eclipseRituals.StartEclipseRitual();
            // At most 200 ticks pass until the ritual reaches Ending; its conclusion must add the
            // EclipseRitualConcluded perk.
            for (var i = 0; i < 200 && eclipseRituals.EclipseRitual.Status != EclipseRitualStatus.Ending; i++)
            {
                continued.RunTicks(1);
            }
            Assert.Equal(EclipseRitualStatus.Ending, eclipseRituals.EclipseRitual.Status);
            Assert.NotEmpty(continued.Resolve<IPerkService>().FindAllByType(PerkType.EclipseRitualConcluded));
        }

        private static int GreenMedicineModifications(GamePlayer player) => player.Resolve<Modifiers>().Agent.Fear
            .FearOffsetModifications.FindAllById(MedicineConsumptionType.Green, mustHaveEffect: false).Count();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveGameWithAlteredContentOrNotJsonIsRefusedAndANewRunStarts(bool cutToAThird)
        {
            var player = Boot();
            player.RunTicks(5);
            player.Tick.Pause();
            player.Save();
            var path = player.Resolve<ISaveGameStorage>().SaveGameFileIncludingPath;
            var content = File.ReadAllText(path);
            // Either the file is cut to its first third, which leaves broken JSON, or the first
            // "round" value is replaced with 400, which keeps valid JSON with altered content;
            // both must be refused.
            File.WriteAllText(path, cutToAThird
                ? content.Substring(0, content.Length / 3)
                : new Regex("\"round\":\\s*\\d+").Replace(content, "\"round\":400", 1));

            var continued = Boot(continueRun: true);

            // A refused save counts as absent, and exactly one autosave_invalid_*.json file lies
            // in its directory.
            Assert.Equal(SaveGameStatus.DoesNotExist, continued.Resolve<ISaveGameService>().Status.Value);
            Assert.False(continued.Resolve<ISaveGameStorage>().SaveGameExists);
            Assert.Single(System.IO.Directory.GetFiles(Path.GetDirectoryName(path), "autosave_invalid_*.json"));
            // The continued game starts a new run at round 1.
            Assert.Equal(1, continued.Tick.Round);
        }

        [Fact]
        public void AutoSaveSavesAtItsOptionsIntervalAndNotWhenDisabled()
        {
            var player = Boot();
            var options = player.Resolve<IAutoSaveOptionRepository>();

            // Autosave is off by default, so ending the first day saves nothing.
            Assert.Equal(AutoSaveOption.Disabled, options.SelectedAutoSaveOption);
            Assert.False(SavedAt(player, Tick.TicksPerDay));
            options.SetAutoSaveOption(AutoSaveOption.OncePerDay);
            // With once per day, the round before the end of day two saves nothing, and the round
            // that ends it saves.
            Assert.False(SavedAt(player, 2 * Tick.TicksPerDay - 1));
            Assert.True(SavedAt(player, 2 * Tick.TicksPerDay));
        }

        // Plays the given round, then the frames that a save started in it takes (the game is paused while it saves).
        private static bool SavedAt(GamePlayer player, int round)
        {
            // Sets the clock one round early, so that the single tick plays the given round.
            player.Tick.Initialize(round - 1);
            player.RunTicks(1);
            while (player.Tick.IsPaused)
            {
                player.RunFrame();
                // Sleeping briefly between frames gives the save, which runs outside these frames,
                // time to finish.
                System.Threading.Thread.Sleep(1);
            }
            return player.Resolve<ISaveGameStorage>().SaveGameExists;
        }

        private static string State(GamePlayer player)
        {
            // Agents and buildings are sorted by Id, so the order in which the services list them
            // does not change the fingerprint.
            var agents = player.Resolve<IAgentService>().AliveAgents
                .OrderBy(agent => agent.Id)
                .Select(agent => $"{agent.Id} {agent.Name}");
            var buildings = player.Resolve<IBuildingService>().GetBuildingsOfType<IBuilding>()
                .OrderBy(building => building.Id)
                .Select(building => $"{building.Id} {building.Type}");
            var account = player.Resolve<IResourceAccountService>().Center;
            // Amounts are formatted to at most three decimals, so 12.34567 becomes 12.346, and
            // float drift below that does not break the comparison.
            var resources = Enums.GetValues<ResourceType>()
                .Select(type => $"{type} {account.Amount(type):0.###}");
            // A game without agents would give a fingerprint that cannot tell runs apart, so it
            // fails here.
            Assert.NotEmpty(agents);
            return $"tick {player.Tick.Round}\nagents: {string.Join(", ", agents)}\n"
                   + $"buildings: {string.Join(", ", buildings)}\nresources: {string.Join(", ", resources)}";
        }
    }
}
