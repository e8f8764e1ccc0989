/*
 * Immutable disaster type with the tick window it spans.
 */
namespace RALVALOR.Core.Models.Disasters
{
    public class Disaster : IDisaster
    {
        public Disaster(DisasterType disasterType, int startAtTick, int endAtTick)
        {
            DisasterType = disasterType;
            StartAtTick = startAtTick;
            EndAtTick = endAtTick;
        }

        public DisasterType DisasterType { get; }

        public int EndAtTick { get; }

        public int StartAtTick { get; }

        /// <summary>
        /// Ticks between start and end, e.g. 10 to 25 gives 15.
        /// </summary>
        public int Duration => EndAtTick - StartAtTick;
    }
}
