/*
 * Groups the timeline entries of one day and reports how that day relates to the timeline: whether
 * it is the current or the last shown day, whether its number is even, and which special, if any,
 * falls on it.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Timeline
{
    public class TimelineDay
    {
        public IList<TimelineDayEntry> Entries { get; } = new List<TimelineDayEntry>();
        
        private readonly int _lastDay;
        private readonly int _currentDay;

        public TimelineDay(int day, int currentDay, int lastDay)
        {
            _lastDay = lastDay;
            Day = day;
            _currentDay = currentDay;
        }

        public int Day { get; }
        public bool IsEven => Day % 2 == 0;
        
        public bool IsCurrentDay => Day == _currentDay;
        
        public bool IsLastDay => Day == _lastDay;

        /// <summary>
        /// Takes the special of the first entry that has one, in the order entries were added.
        /// </summary>
        public Optional<TimelineDayEntrySpecial> Special => Entries.Where(entry => entry.Special.IsPresent).Select(entry => entry.Special).FirstOrDefault();

        public void AddEntry(TimelineDayEntry entry)
        {
            Entries.Add(entry);
        }
    }
}
