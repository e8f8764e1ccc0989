/*
 * Serializable record of one running behaviour-tree node for a subject: subject id, node id,
 * count, duration and status, set once in the constructor and exposed through read-only getters.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.BehaviourTree
{
    /// <summary>
    /// Unity's serializer writes and restores the private fields marked SerializeField, so the
    /// values persist while code outside can only read them.
    /// </summary>
    [Serializable]
    public class RunningNodeEntryDto
    {
        [SerializeField] private int subjectId;
        [SerializeField] private int runningNodeId;
        [SerializeField] private int count;
        [SerializeField] private int duration;
        [SerializeField] private Status status;

        public RunningNodeEntryDto(int subjectId, int runningNodeId, int count, int duration, Status status)
        {
            this.subjectId = subjectId;
            this.runningNodeId = runningNodeId;
            this.count = count;
            this.duration = duration;
            this.status = status;
        }

        public int SubjectId => subjectId;

        public int RunningNodeId => runningNodeId;

        public int Count => count;

        public int Duration => duration;

        public Status Status => status;
    }
}
