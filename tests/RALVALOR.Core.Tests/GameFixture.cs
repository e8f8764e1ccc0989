using System;
using System.IO;
using RALVALOR.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVALOR.Core.Tests
{
    // Boots the game as the player does, in a data folder of its own, runs its first tick, and shuts it down after
    // the test.
    public abstract class GameTest : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ralvalor-tests", Guid.NewGuid().ToString());

        protected GameTest()
        {
            Application.persistentDataPath = _dataPath;
        }

        protected GamePlayer Boot(bool continueRun = false)
        {
            Player?.Dispose();
            Player = new GamePlayer();
            if (continueRun)
            {
                Player.Continue();
            }
            Player.EnterMainScene();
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
