/*
 * Combines the event streams of every inner conflict held by the service into single observables,
 * built on the per-conflict observables from InnerConflictExtensions and tagging each value with
 * its conflict where needed.
 */
using System;
using System.Linq;

namespace RALVALOR.Core.Models.InnerConflict
{
    using UniRx;

    public static class InnerConflictServiceExtensions
    {
        public static IObservable<(IInnerConflict, InnerConflictStatus)> OnInnerConflictStatusChangedAsObservable(this IInnerConflictService innerConflictService)
        {
            return innerConflictService.InnerConflicts.Select(
                conflict => conflict.OnStatusChangedAsObservable().Select(status => (conflict, status))).Merge();
        }

        /// <summary>
        /// Emits true while at least one conflict has one of the given statuses, else false. Each
        /// conflict stream starts with its current status, so the merged stream fires on subscribe.
        /// Every event re-checks all conflicts, not just the changed one, and DistinctUntilChanged
        /// drops repeats. With no statuses passed, nothing matches and it stays false.
        /// </summary>
        public static IObservable<bool> OnAnyInnerConflictStatusHasStatusAsObservable(this IInnerConflictService innerConflictService,
            params InnerConflictStatus[] statuses)
        {
            bool CheckAnyStatus() => innerConflictService.InnerConflicts.Any(c => statuses.Contains(c.Status));
        
            return innerConflictService.InnerConflicts
                .Select(conflict => conflict.OnStatusChangedAsObservable().StartWith(conflict.Status)).Merge()
                .Select(_ => CheckAnyStatus())
                .StartWith(CheckAnyStatus())
                .DistinctUntilChanged();
        }
        
        public static IObservable<(IInnerConflict, int)> OnInnerConflictStepChangedAsObservable(this IInnerConflictService innerConflictService)
        {
            // Pairs each step with its conflict so subscribers can tell the sources apart.
            return innerConflictService.InnerConflicts.Select(
                conflict => conflict.OnStepChangedAsObservable().Select(step => (conflict, step))).Merge();
        }
    }
}
