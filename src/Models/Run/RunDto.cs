/*
 * Serializable snapshot of a run's id, count and play time. Unity's serialization stores the
 * private SerializeField fields, and the properties expose them read-only.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Run
{
    [Serializable]
    public class RunDto : IDto
    {
        [SerializeField] private string runId;
        [SerializeField] private int runCount;
        [SerializeField] private float runPlayTimeInSeconds;

        public RunDto(string runId, int runCount, float runPlayTimeInSeconds)
        {
            this.runId = runId;
            this.runCount = runCount;
            this.runPlayTimeInSeconds = runPlayTimeInSeconds;
        }

        /// <summary>
        /// Gives a default instance, with a null id and zero count and time, for code that creates
        /// the object without arguments.
        /// </summary>
        public RunDto()
        {
        }

        public string RunId => runId;
        public int RunCount => runCount;
        public float RunPlayTimeInSeconds => runPlayTimeInSeconds;
    }
}
