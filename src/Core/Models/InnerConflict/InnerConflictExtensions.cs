using System;
using UniRx;

namespace RALVALOR.Core.Models.InnerConflict
{
    /// <summary>
    /// This static class provides extension methods for managing inner conflicts.
    /// </summary>
    public static class InnerConflictExtensions
    {
        /// <summary>
        ///     Convert the OnStatusChanged event from an <see cref="IInnerConflict" /> to an observable.
        /// </summary>
        /// <param name="innerConflict">The inner conflict to observe.</param>
        /// <returns>The observable of the inner conflict's status changes.</returns>
        public static IObservable<InnerConflictStatus> OnStatusChangedAsObservable(this IInnerConflict innerConflict)
        {
            return Observable.FromEvent<InnerConflictStatusChanged, InnerConflictStatus>(
                h => status => h(status),
                h => innerConflict.OnStatusChanged += h,
                h => innerConflict.OnStatusChanged -= h);
        }

        /// <summary>
        ///     Convert the OnStepChanged event from an <see cref="IInnerConflict" /> to an observable.
        /// </summary>
        /// <param name="innerConflict">The inner conflict to observe.</param>
        /// <returns>The observable of the inner conflict's step changes.</returns>
        public static IObservable<int> OnStepChangedAsObservable(this IInnerConflict innerConflict)
        {
            return Observable.FromEvent<InnerConflictStepChanged, int>(
                h => step => h(step),
                h => innerConflict.OnStepChanged += h,
                h => innerConflict.OnStepChanged -= h);
        }

        /// <summary>
        ///     Convert the OnProgressChanged event from an <see cref="IInnerConflict" /> to an observable.
        /// </summary>
        /// <param name="innerConflict">The inner conflict to observe.</param>
        /// <returns>The observable of the inner conflict's progress changes.</returns>
        public static IObservable<float> OnProgressChangedAsObservable(this IInnerConflict innerConflict)
        {
            return Observable.FromEvent<InnerConflictProgressChanged, float>(
                h => progress => h(progress),
                h => innerConflict.OnProgressChanged += h,
                h => innerConflict.OnProgressChanged -= h);
        }

        /// <summary>
        ///     Convert the OnScoreChanged event from an <see cref="IInnerConflict" /> to an observable.
        /// </summary>
        /// <param name="innerConflict">The inner conflict to observe.</param>
        /// <returns>The observable of the inner conflict's score changes.</returns>
        public static IObservable<int> OnScoreChangedAsObservable(this IInnerConflict innerConflict)
        {
            return Observable.FromEvent<InnerConflictScoreChanged, int>(
                h => score => h(score),
                h => innerConflict.OnScoreChanged += h,
                h => innerConflict.OnScoreChanged -= h);
        }

        /// <summary>
        ///     Convert the OnEnded event from an <see cref="IInnerConflict" /> to an observable.
        /// </summary>
        /// <param name="innerConflict">The inner conflict to observe.</param>
        /// <returns>The observable of the inner conflict's result.</returns>
        public static IObservable<InnerConflictResult> OnEndedAsObservable(this IInnerConflict innerConflict)
        {
            return Observable.FromEvent<InnerConflictEnded, InnerConflictResult>(
                h => result => h(result),
                h => innerConflict.OnEnded += h,
                h => innerConflict.OnEnded -= h);
        }
    }
}
