/*
 * Serializable snapshot of one quadrant philosophy's sentiment. The private fields are
 * Unity-serialized, and Id is rebuilt from the quadrant and the philosophy on each read.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    [Serializable]
    public class PhilosophicalFactionDto : IDto<PhilosophicalFactionId>
    {
        [SerializeField] private PhilosophyType philosophyType;
        [SerializeField] private QuadrantId quadrantId;
        [SerializeField] private float sentiment;
        public PhilosophicalFactionId Id => new(quadrantId, philosophyType);
        public float Sentiment => sentiment;

        public PhilosophicalFactionDto()
        {
        }

        public PhilosophicalFactionDto(PhilosophyType philosophyType, QuadrantId quadrantId, float sentiment)
        {
            this.philosophyType = philosophyType;
            this.quadrantId = quadrantId;
            this.sentiment = sentiment;
        }
    }
}
