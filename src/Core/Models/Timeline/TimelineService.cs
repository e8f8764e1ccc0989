/*
 * Builds the rolling timeline of days and disasters and publishes it through UniRx subjects,
 * together with how far the current day has progressed. Tick drives both updates: the day list is
 * rebuilt when none exists yet or on rounds where IsNthRound(TicksPerDay) holds, and the fraction
 * on UpdateIntervalInTicks rounds. OnLoaded forces both updates from the tick service's current
 * round. Each rebuild queries the disaster service for every slot and its neighbours, so disaster
 * data must be in place before it runs. Late subscribers first receive the most recent values
 * through StartWith.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Timeline
{
    public class TimelineService : ITimelineService
    {
        private const int UpdateIntervalInTicks = 10;

        private const int TimelineSizeInDays = 6;

        private const int EntriesPerDay = 4;

        private const int TicksPerEntry = 120;

        private const int TicksPerDay = TicksPerEntry * EntriesPerDay;

        private readonly IDisasterService _disasterService;

        private readonly ITickService _tickService;
        
        private readonly ISubject<IList<TimelineDay>> _days = new Subject<IList<TimelineDay>>();
        
        private readonly ISubject<float> _fractionOfDayPassed = new Subject<float>();

        private IList<TimelineDay> _lastDays;
        
        [Inject]
        public TimelineService(IDisasterService disasterService, ITickService tickService)
        {
            _disasterService = disasterService;
            _tickService = tickService;
        }

        /// <summary>
        /// Replays the latest day list to new subscribers once one exists; before the first
        /// UpdateDays, subscribers only see later updates.
        /// </summary>
        public IObservable<IList<TimelineDay>> Days => _lastDays == null ? _days.AsObservable() : _days.AsObservable().StartWith(_lastDays);

        public IObservable<float> FractionOfDayPassed => _fractionOfDayPassed.AsObservable().StartWith(_lastFractionOfDayPassed);
        
        private float _lastFractionOfDayPassed;

        public void Tick(Time.Tick tick)
        {
            if (_lastDays == null || tick.IsNthRound(TicksPerDay))
            {
                UpdateDays(tick.Round);
            }

            if (tick.IsNthRound(UpdateIntervalInTicks))
            {
                UpdateFractionOfDayPassed(tick.Round);
            }
        }

        private void UpdateFractionOfDayPassed(int round)
        {
            // For example, at round 1000: 1000 % 480 = 40, and 40 / 480 ≈ 0.083 of the day has
            // passed.
            var fractionOfDayPassed = (round % TicksPerDay) / (float)TicksPerDay;
            _lastFractionOfDayPassed = fractionOfDayPassed;
            _fractionOfDayPassed.OnNext(fractionOfDayPassed);
        }

        private void UpdateDays(int round)
        {
            var days = new List<TimelineDay>();
            
            // At round 1000: currentDay is 2, index starts at 8 and the reverse index at 23. Days
            // 1 to 6 are built with numbers 2 to 7, where 3 is the current day and 7 the last.
            var currentDay = Mathf.FloorToInt(round / (float)TicksPerDay);

            var index = currentDay * EntriesPerDay;
            
            var reverseIndexInTimeline = TimelineSizeInDays * EntriesPerDay - 1;
            
            for (var day = currentDay - 1; day < currentDay + TimelineSizeInDays - 1; day++)
            {
                var timelineDayEntries = new TimelineDay(day + 1, currentDay + 1, currentDay + TimelineSizeInDays - 1);
                
                for (var indexInDay = 0; indexInDay < EntriesPerDay; indexInDay++)
                {
                    // For example, loop day 1 with indexInDay 2 gives tick 480 + 240 = 720.
                    var tick = day * TicksPerDay + indexInDay * TicksPerEntry;

                    // These copies pin this iteration's values for the lambdas below, since the
                    // loop variables keep changing.
                    var indexCopy = index;
                    var indexInDayCopy = indexInDay;
                    var reverseIndexInTimelineCopy = reverseIndexInTimeline;

                    var timelineDayEntry = _disasterService.GetDisasterAt(tick)
                        .MapEnum(disasterType => disasterType.ToTimelineDayEntrySpecial())
                        .Map(special =>
                        {
                            // True when any slot within two entries on either side has no
                            // disaster, meaning this slot lies near the start or end of a run of
                            // disasters.
                            var specialSpillsIntoNextDay =
                                _disasterService.GetDisasterAt(tick - TicksPerEntry).IsEmpty
                                || _disasterService.GetDisasterAt(tick - 2 * TicksPerEntry).IsEmpty
                                || _disasterService.GetDisasterAt(tick + TicksPerEntry).IsEmpty
                                || _disasterService.GetDisasterAt(tick + 2 * TicksPerEntry).IsEmpty;
                            
                            return new TimelineDayEntry(indexCopy, reverseIndexInTimelineCopy, indexInDayCopy, special, specialSpillsIntoNextDay);
                        })
                        .OrElseGet(() => new TimelineDayEntry(indexCopy, reverseIndexInTimelineCopy, indexInDayCopy));

                    timelineDayEntries.AddEntry(timelineDayEntry);
                    index++;
                    reverseIndexInTimeline--;
                }
                
                days.Add(timelineDayEntries);
            }
            
            _lastDays = days;
            _days.OnNext(days);
        }
    
        public void OnLoaded()
        {
            UpdateDays(_tickService.Tick.Round);
            UpdateFractionOfDayPassed(_tickService.Tick.Round);
        }
    }
}
