/*
 * Builds UniRx streams over an ISubject's events: raw moves, destination positions, the nearest
 * position while moving, behaviour steps and quadrant changes. Several streams are prefixed with
 * the subject's current state so subscribers start from a known value. Those prefixes are read
 * when the stream is built, not when it is subscribed.
 */
using System;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Pathfinding;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class SubjectExtensions
    {
        public static IObservable<Movement> OnMovedAsObservable(this ISubject subject)
        {
            return Observable.FromEvent<MovedHandler, Movement>(
                h => movement => { h(movement); }, h => subject.OnMoved += h,
                h => subject.OnMoved -= h);
        }

        /// <summary>
        /// Emits the destination (To) of each move rather than intermediate positions, after first
        /// replaying the position held when this method ran.
        /// </summary>
        public static IObservable<Position> OnCurrentPositionChangedAsObservable(this ISubject subject)
        {
            return subject
                .OnMovedAsObservable()
                .Select(movement => movement.To)
                .StartWith(subject.CurrentPosition);
        }

        /// <summary>
        /// Each move, or the current movement if one exists at build time, opens a fresh
        /// subscription to movement changes mapped to ClosestPosition. Switch drops the previous
        /// subscription, so only the latest movement's updates flow.
        /// </summary>
        public static IObservable<Position> OnClosestPositionChangedAsObservable(this ISubject subject)
        {
            var observable = subject.OnMovedAsObservable();
            if (subject.CurrentMovement.HasValue)
                observable = observable.StartWith(subject.CurrentMovement.Value);

            var positionObservable = observable
                .Select(_ => subject.OnCurrentMovementChangedAsObservable().Select(movement => movement.ClosestPosition)).Switch();
            
            // Idle subjects seed the stream with CurrentPosition. Moving ones get their first
            // value from the inner stream's StartWith instead.
            if (!subject.CurrentMovement.HasValue)
                positionObservable = positionObservable.StartWith(subject.CurrentPosition);
            
            // Drops repeats, so two movement updates with the same ClosestPosition yield one
            // emission.
            return positionObservable.DistinctUntilChanged();
        }

        private static IObservable<Movement> OnCurrentMovementChangedAsObservable(this ISubject subject)
        {
            var observable = Observable.FromEvent<CurrentMovementChangedHandler, Movement>(
                h => movement => { h(movement); }, h => subject.OnCurrentMovementChanged += h,
                h => subject.OnCurrentMovementChanged -= h);

            // Checked when this method is called, which inside the Select above happens at each
            // move. The inner stream therefore replays the movement that is current at that
            // moment.
            if (subject.CurrentMovement.HasValue)
                return observable.StartWith(subject.CurrentMovement.Value);

            return observable;
        }

        public static IObservable<BehaviourStep> OnCurrentBehaviourStepChangedAsObservable(this ISubject subject)
        {
            // The event carries no value, so the handler reads CurrentBehaviourStep at the moment
            // the event fires.
            return Observable
                .FromEvent<BehaviourStepChangedHandler, BehaviourStep>(h => () => h(subject.CurrentBehaviourStep),
                    h => subject.OnBehaviourStepChanged += h, h => subject.OnBehaviourStepChanged -= h)
                .StartWith(subject.CurrentBehaviourStep);
        }

        public static IObservable<QuadrantId> OnCurrentQuadrantChangedAsObservable(this ISubject subject)
        {
            return Observable.FromEvent<CurrentQuadrantChangedHandler, QuadrantId>(
                h => quadrantId => { h(quadrantId); },
                h => subject.OnCurrentQuadrantChanged += h, h => subject.OnCurrentQuadrantChanged -= h);
        }
    }
}
