/*
 * Calculate looks up the stored result under the pair of current primary and secondary
 * ModificationsContext and runs the wrapped calculation only on a miss. The calculation runs
 * outside the lock, so two threads missing on the same pair may both compute it, and the later
 * store replaces the earlier one.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Modifications
{
    /// <summary>
    ///     Caches the result of a modifier calculation per modifications context until the values are cleared
    ///     (see <see cref="ModificationPropertyValueClearing" />, cleared every tick).
    /// </summary>
    public class CacheModifierCalculation<T>
    {
        private readonly Func<T> _calculation;
        private readonly Dictionary<(ModificationsContext, ModificationsContext), T> _values = new();
        private readonly object _lockInstance = new();

        public CacheModifierCalculation(Func<T> calculation)
        {
            _calculation = calculation;
        }

        public T Calculate()
        {
            var contexts = (ModificationsContext.CurrentContext, ModificationsContext.CurrentSecondaryContext);
            lock (_lockInstance)
            {
                if (_values.TryGetValue(contexts, out var value))
                {
                    return value;
                }
            }

            var calculated = _calculation();
            lock (_lockInstance)
            {
                // The cache registers itself with ModificationPropertyValueClearing on each store
                // into an empty cache. That happens on the first store after construction and
                // again on the first store after every Clear.
                if (_values.Count == 0)
                {
                    ModificationPropertyValueClearing.Register(Clear);
                }

                _values[contexts] = calculated;
            }

            return calculated;
        }

        private void Clear()
        {
            lock (_lockInstance)
            {
                _values.Clear();
            }
        }
    }
}
