/*
 * A tickable timeline that exposes the day list and the fraction of the current day passed as
 * UniRx observable streams.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Timeline
{
    public interface ITimelineService : ITickable
    {
        IObservable<IList<TimelineDay>> Days { get; }
        IObservable<float> FractionOfDayPassed { get; }
    }
}
