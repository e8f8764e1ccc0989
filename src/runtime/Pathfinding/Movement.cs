using RALVALOR.Core.BehaviourTree;

namespace RALVALOR.Core.Pathfinding
{
    /// <summary>
    ///     A move of a subject from one position to a neighbouring one that takes <see cref="Duration" /> ticks.
    /// </summary>
    public readonly struct Movement : IRunning
    {
        public Movement(Position from, Position to, int duration) : this(from, to, duration, duration)
        {
        }

        public Movement(Position from, Position to, int duration, int durationLeft)
        {
            From = from;
            To = to;
            Duration = duration;
            DurationLeft = durationLeft;
        }

        public Position From { get; }

        public Position To { get; }

        public int Duration { get; }

        public int DurationLeft { get; }

        public int Distance => From.DistanceTo(To);

        public bool IsOver => DurationLeft <= 0;

        // the subject counts as being at the start until half of the movement is done
        public Position ClosestPosition => DurationLeft * 2 > Duration ? From : To;

        public Movement DecrementDurationLeft() => new(From, To, Duration, DurationLeft - 1);

        public MovementDto ToDto() => new(From.ToDto(), To.ToDto(), Duration, DurationLeft);
    }
}
