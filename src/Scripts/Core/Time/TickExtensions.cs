/*
 * Wraps each of Tick's events as a UniRx observable, so callers subscribe and dispose instead of
 * adding and removing handlers by hand. Each observable attaches its handler on subscribe and
 * detaches it on dispose. The speed, time, state and day streams begin with the tick's current
 * value, so a new subscriber sees the present state at once. The pause, resume and forced-pause
 * streams emit only future events.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Time
{
    public static class TickExtensions
    {
        public static IObservable<Tick> OnSpeedChangedAsObservable(this Tick tick)
        {
            // The conversion lambda adapts the observer's callback into the event's handler
            // delegate and passes the raised Tick straight through.
            return Observable.FromEvent<SpeedChangedHandler, Tick>(
                    h => t => h(t),
                    h => tick.OnSpeedChanged += h,
                    h => tick.OnSpeedChanged -= h)
                .StartWith(tick);
        }

        public static IObservable<Tick> OnTimeChangedAsObservable(this Tick tick)
        {
            return Observable.FromEvent<TimeChangedHandler, Tick>(
                    h => t => h(t),
                    h => tick.OnTimeChanged += h,
                    h => tick.OnTimeChanged -= h)
                .StartWith(tick);
        }

        public static IObservable<bool> OnStateChangedAsObservable(this Tick tick)
        {
            return Observable.FromEvent<StateChangedHandler, bool>(
                    h => t => h(t),
                    h => tick.OnStateChanged += h,
                    h => tick.OnStateChanged -= h)
                .StartWith(tick.IsPaused);
        }

        /// <summary>
        /// There is no StartWith here, so subscribing while already paused emits nothing until the
        /// next pause.
        /// </summary>
        public static IObservable<Tick> OnPausedObservable(this Tick tick)
        {
            return Observable.FromEvent<PausedHandler, Tick>(
                    h => t => h(t),
                    h => tick.OnPaused += h,
                    h => tick.OnPaused -= h);
        }

        public static IObservable<Tick> OnResumedAsObservable(this Tick tick)
        {
            return Observable.FromEvent<ResumedHandler, Tick>(
                    h => t => h(t),
                    h => tick.OnResumed += h,
                    h => tick.OnResumed -= h);
        }

        public static IObservable<Tick> OnForcedPausedChangedAsObservable(this Tick tick)
        {
            return Observable.FromEvent<ForcedPauseChangedHandler, Tick>(
                    h => t => h(t),
                    h => tick.OnForcedPauseChanged += h,
                    h => tick.OnForcedPauseChanged -= h);
        }

        public static IObservable<int> OnDayChangedAsObservable(this Tick tick)
        {
            // The day event carries no argument, so the handler reads tick.Days when the event
            // fires. StartWith captures Days when this method is called, not when a subscriber
            // attaches.
            return Observable.FromEvent<DayChangedHandler, int>(
                    h => () => h(tick.Days),
                    h => tick.OnDayChanged += h,
                    h => tick.OnDayChanged -= h)
                .StartWith(tick.Days);
        }
    }
}
