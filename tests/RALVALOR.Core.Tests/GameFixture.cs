using System;
using System.IO;
using RALVALOR.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVALOR.Core.Tests
{
    // Boots the game as the player does, in a data folder of its own, runs its first tick, and shuts it down after
    // the test. The starting choice gets the given option: by default MoreResources, which keeps the tribe that the
    // scene's data starts with (the first option offered would be a random one).
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, so runs and achievements saved by one test never reach
        /// another.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ralvalor-tests", Guid.NewGuid().ToString());

        protected GameTest()
        {
            // This is a process-wide static, which is why test parallelization is disabled for the
            // whole assembly.
            Application.persistentDataPath = _dataPath;
        }

        protected GamePlayer Boot(bool continueRun = false, string startingChoice = "MoreResources")
        {
            // A second Boot in the same test disposes the previous player but keeps the data
            // folder, so the new run finds what the earlier one stored.
            Player?.Dispose();
            Player = new GamePlayer();
            if (continueRun)
            {
                Player.Continue();
            }
            Player.EnterMainScene(startingChoice);
            Player.RunTicks(1);
            return Player;
        }

        protected GamePlayer Player { get; private set; }

        public void Dispose()
        {
            Player?.Dispose();
            if (System.IO.Directory.Exists(_dataPath))
            {
                System.IO.Directory.Delete(_dataPath, true);
            }
        }
    }
}
