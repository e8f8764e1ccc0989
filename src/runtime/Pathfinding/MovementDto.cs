/*
 * Save form of one movement: Unity serializes the start and end as int arrays plus the two
 * durations, and ToModel builds the runtime Movement, turning each array into a Position through
 * Position.Of.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Pathfinding
{
    [Serializable]
    public class MovementDto
    {
        [SerializeField] private int[] from;
        [SerializeField] private int[] to;
        [SerializeField] private int duration;
        [SerializeField] private int durationLeft;

        public MovementDto() { }

        public MovementDto(int[] from, int[] to, int duration, int durationLeft)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.durationLeft = durationLeft;
        }

        public Movement ToModel() => new(Position.Of(from), Position.Of(to), duration, durationLeft);
    }
}
