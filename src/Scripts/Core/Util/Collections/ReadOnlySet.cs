/*
 * Presents a fixed snapshot of a collection as an ISet that cannot be changed through this type.
 * The constructor copies the input into a private HashSet, dropping duplicates with the default
 * equality comparer, so later changes to the source do not show here. Queries and enumeration go
 * to that copy. Every mutating member, including both Add overloads, Clear and Remove, throws
 * NotSupportedException, and IsReadOnly is always true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace RALVALOR.Core.Util.Collections
{
    public class ReadOnlySet<T> : ISet<T>
    {
        private readonly HashSet<T> _hashSet;

        /// <summary>
        /// Count reflects the copy after duplicates are removed, so for input [1, 1, 2] it is 2.
        /// </summary>
        public int Count => _hashSet.Count;
        public bool IsReadOnly => true;

        public IEnumerator<T> GetEnumerator()
        {
            return _hashSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _hashSet.GetEnumerator();
        }

        /// <summary>
        /// DisallowNull only informs nullable analysis. A null collection still reaches the HashSet
        /// constructor, which throws ArgumentNullException.
        /// </summary>
        public ReadOnlySet([DisallowNull] IEnumerable<T> collection)
        {
            _hashSet = new HashSet<T>(collection);
        }
        
        public bool Add(T item)
        {
            // This throws even for an item that is already present.
            throw new NotSupportedException("This set is read-only.");
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return _hashSet.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return _hashSet.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            return _hashSet.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return _hashSet.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return _hashSet.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return _hashSet.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        public void UnionWith(IEnumerable<T> other)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        void ICollection<T>.Add(T item)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        public void Clear()
        {
            throw new NotSupportedException("This set is read-only.");
        }

        /// <summary>
        /// This throws even when the item is absent, instead of returning false.
        /// </summary>
        public bool Remove(T item)
        {
            throw new NotSupportedException("This set is read-only.");
        }

        public bool Contains(T item)
        {
            return _hashSet.Contains(item);
        }

        /// <summary>
        /// Elements are written in the HashSet's enumeration order, which need not match the order
        /// of the source collection.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _hashSet.CopyTo(array, arrayIndex);
        }
    }
}
