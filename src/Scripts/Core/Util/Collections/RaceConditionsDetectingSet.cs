/*
 * Decorates a set so that calls from more than one thread are noticed and logged, while every
 * operation still goes to the wrapped set. Enumeration, CopyTo and each mutating call record the
 * calling thread's managed id. Contains, Count, IsReadOnly and the subset, superset, overlap and
 * equality queries pass through without recording. Once two or more distinct thread ids have been
 * seen, each later recorded call logs a warning with the thread count. The wrapper only reports;
 * it never blocks or synchronizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Util.Collections
{
    public class RaceConditionsDetectingSet<T> : ISet<T>
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(RaceConditionsDetectingSet<T>));

        private readonly ISet<T> _original;
        /// <summary>
        /// Holds the distinct managed thread ids seen so far. The list only grows, so once a second
        /// thread has touched the set, the warning repeats on every recorded call for the life of
        /// the wrapper.
        /// </summary>
        private readonly List<int> _threadIds = new();

        public RaceConditionsDetectingSet(ISet<T> original)
        {
            _original = original;
        }

        /// <summary>
        /// Only the call that obtains the enumerator is recorded. Stepping through it later on
        /// another thread is not seen.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            DetectPotentialRaceConditions();
            return _original.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            DetectPotentialRaceConditions();
            return _original.GetEnumerator();
        }

        /// <summary>
        /// The explicit ICollection Add and the explicit ISet Add both record the thread, whichever
        /// interface the caller uses.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            DetectPotentialRaceConditions();
            _original.Add(item);
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            DetectPotentialRaceConditions();
            _original.ExceptWith(other);
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            DetectPotentialRaceConditions();
            _original.IntersectWith(other);
        }

        /// <summary>
        /// Read-only queries skip detection, so a thread that only runs them is never counted.
        /// </summary>
        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return _original.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return _original.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            return _original.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return _original.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return _original.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return _original.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            DetectPotentialRaceConditions();
            _original.SymmetricExceptWith(other);
        }

        public void UnionWith(IEnumerable<T> other)
        {
            DetectPotentialRaceConditions();
            _original.UnionWith(other);
        }

        bool ISet<T>.Add(T item)
        {
            DetectPotentialRaceConditions();
            return _original.Add(item);
        }

        public void Clear()
        {
            DetectPotentialRaceConditions();
            _original.Clear();
        }

        public bool Contains(T item)
        {
            return _original.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            DetectPotentialRaceConditions();
            _original.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            DetectPotentialRaceConditions();
            return _original.Remove(item);
        }

        public int Count => _original.Count;
        public bool IsReadOnly => _original.IsReadOnly;

        private void DetectPotentialRaceConditions()
        {
            // Example: calls from threads 1, 1 and then 5 leave the list as [1, 5], and the third
            // call logs "changed by 2 threads".
            if (!_threadIds.Contains(Environment.CurrentManagedThreadId))
            {
                _threadIds.Add(Environment.CurrentManagedThreadId);
            }

            if (_threadIds.Count > 1)
            {
                Logger.LogWarning($"Collection is changed by {_threadIds.Count} threads");
            }
        }
    }
}
