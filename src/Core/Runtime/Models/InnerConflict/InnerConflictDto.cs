using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RALVALOR.Core.Models.InnerConflict
{
    using Messages.Events.Definitions;
    using Persistence;

    /// <summary>
    /// This class represents the data transfer object for an inner conflict.
    /// </summary>
    [Serializable]
    public class InnerConflictDto : IDto<InnerConflictType>
    {
        [SerializeField]
        private InnerConflictStatus status;

        [SerializeField]
        private int step;

        [SerializeField]
        private float progress;

        [SerializeField]
        private int score;

        [SerializeField]
        private List<EventId> triggeredEvents;

        /// <summary>
        ///     The type of the inner conflict.
        /// </summary>
        public InnerConflictType Id { get; }

        /// <summary>
        ///     The status of the inner conflict.
        /// </summary>
        public InnerConflictStatus Status => status;

        /// <summary>
        ///     The current step of the inner conflict.
        /// </summary>
        public int Step => step;

        /// <summary>
        ///     The progress of the inner conflict.
        /// </summary>
        public float Progress => progress;
        
        public int Score => score;

        public List<EventId> TriggeredEvents => triggeredEvents;

        public InnerConflictDto()
        {
            // Constructor required for serialization
        }

        public InnerConflictDto(InnerConflictType id, InnerConflictStatus status, int step, float progress, int score, List<EventId> triggeredEvents)
        {
            Id = id;
            this.status = status;
            this.step = step;
            this.progress = progress;
            this.score = score;
            this.triggeredEvents = triggeredEvents;
        }
    }
}
