/*
 * Helpers that turn a modifications change event into a UniRx stream and send change notifications
 * to many stores at once.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace RALVALOR.Core.Modifications
{
    public static class ModificationsExtensions
    {
        public static IObservable<Unit> OnChangedAsObservable(this IModifications modifications)
        {
            // Each subscription attaches its own handler to OnChanged, which is removed when the
            // subscription is disposed; StartWith emits one Unit at once, so a subscriber can
            // compute its initial state without waiting for a change.
            return Observable.FromEvent<ModificationChangedHandler, Unit>(
                    h => () => h(Unit.Default),
                    h => modifications.OnChanged += h,
                    h => modifications.OnChanged -= h)
                .StartWith(Unit.Default);
        }
        
        public static void NotifyChange(this IEnumerable<IModifications> modifications)
        {
            foreach (IModifications modification in modifications)
            {
                modification.NotifyChange();
            }
        }
    }
}
