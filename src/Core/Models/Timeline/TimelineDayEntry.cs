/*
 * Describes one slot of the timeline by its absolute index, its position counted back from the end
 * of the timeline and its position within its day, plus an optional special and whether that
 * special sits at an edge.
 */
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Timeline
{
    public class TimelineDayEntry
    {
        public TimelineDayEntry(int index, int reverseIndexInTimeline, int indexInDay, TimelineDayEntrySpecial special, bool specialIsAtEdge)
        {
            Index = index;
            ReverseIndexInTimeline = reverseIndexInTimeline;
            IndexInDay = indexInDay;
            Special = special;
            SpecialIsAtEdge = specialIsAtEdge;
        }

        /// <summary>
        /// Used for slots without a special, so Special is empty and SpecialIsAtEdge is false.
        /// </summary>
        public TimelineDayEntry(int index, int reverseIndexInTimeline, int indexInDay)
        {
            Index = index;
            ReverseIndexInTimeline = reverseIndexInTimeline;
            IndexInDay = indexInDay;
            Special = Optional.Empty<TimelineDayEntrySpecial>();
            SpecialIsAtEdge = false;
        }
        
        public int Index { get; }
        public int ReverseIndexInTimeline { get; }
        public int IndexInDay { get; }
        public Optional<TimelineDayEntrySpecial> Special { get; }
        public bool SpecialIsAtEdge { get; }
    }
}
