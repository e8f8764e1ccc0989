/*
 * Zenject calls Initialize, which reads a three-line text file from the game's data folder and
 * publishes its commit time, branch and commit hash as the shared BuildInfo instance. A missing
 * file leaves that instance untouched, and a malformed one only logs a warning.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.BuildInfo
{
    [PublicAPI]
    public class BuildInfoLoader : IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(BuildInfoLoader));

        private const string Filename = "buildinfo.txt";

        public void Initialize()
        {
            var filePath = Path.Combine(UnityEngine.Application.dataPath, Filename);
            if (!File.Exists(filePath))
            {
                return;
            }

            // The file is read before the try, so only fewer than three lines or an unparseable
            // timestamp end in the warning; any lines after the third are ignored.
            var lines = File.ReadAllLines(filePath);
            try
            {
                var commitTimeAsIso8601 = lines[0];
                var branch = lines[1];
                var commitHash = lines[2];

                BuildInfo.Instance = new BuildInfo(DateTime.Parse(commitTimeAsIso8601), branch, commitHash);
            }
            catch
            {
                Logger.LogWarning($"Could not parse buildinfo.txt: {string.Join("\n", lines)}");
            }
        }
    }
}
