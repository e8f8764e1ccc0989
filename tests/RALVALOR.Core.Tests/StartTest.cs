/*
 * Boots a game through the shared test base, runs 150 ticks, and checks that the round advanced by
 * exactly 150, that living agents exist, and that the buildings include TheFire plus at least one
 * other.
 */
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using Xunit;

namespace RALVALOR.Core.Tests
{
    public class StartTest : GameTest
    {
        [Fact]
        public void NewRunStartsTheMapSpawnsTheTribeAndAdvancesTicks()
        {
            var player = Boot();
            var startRound = player.Tick.Round;

            player.RunTicks(150);

            Assert.Equal(startRound + 150, player.Tick.Round);
            Assert.NotEmpty(player.Resolve<IAgentService>().AliveAgents);
            var buildings = player.Resolve<IBuildingService>().GetBuildingsOfType<IBuilding>().ToList();
            Assert.Contains(buildings, building => building is TheFire);
            // A building list holding only TheFire fails here.
            Assert.Contains(buildings, building => building is not TheFire);
        }
    }
}
