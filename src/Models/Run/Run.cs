/*
 * Tracks one run's id, count and play time, and snapshots them into a RunDto for saving. Play time
 * is the stopwatch's elapsed time added to a starting offset that a loaded run carries over.
 */
using System.Diagnostics;

namespace RALVALOR.Core.Models.Run
{
    public class Run
    {
        private readonly float _timeSinceRunStarted;
        private readonly Stopwatch _stopwatch = new();

        public Run(string runId, int runCount, float timeSinceRunStarted = 0)
        {
            RunId = runId;
            RunCount = runCount;
            _timeSinceRunStarted = timeSinceRunStarted;
        }

        public string RunId { get; }
        public int RunCount { get; }

        /// <summary>
        /// The stopwatch reads zero until StartRunTimer is called, so a run restored with 120
        /// seconds reports 120 until then, and the total grows from there.
        /// </summary>
        public float RunPlayTimeInSeconds => _timeSinceRunStarted + (float)_stopwatch.Elapsed.TotalSeconds;

        public void StartRunTimer()
        {
            _stopwatch.Start();
        }

        public RunDto ToDto()
        {
            return new RunDto(RunId, RunCount, RunPlayTimeInSeconds);
        }
    }
}
