/*
 * Extension helpers over sequences and ints. SelectMin and SelectMax return every element tied at
 * the extreme key. ReverseAndCountWhile measures a matching run at a list's end, ForEach and
 * TimesDo run actions, and ToListIfNotEmpty gathers a sequence while reporting whether it had any
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util
{
    public static class LinqExtensions
    {
        /// <summary>
        /// As an iterator, nothing runs (not even the copy below) until the result is enumerated.
        /// All ties come back in source order, so keys 3,1,1 yield both elements keyed 1.
        /// </summary>
        public static IEnumerable<TSource> SelectMin<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, int> selector)
        {
            // The copy lets Min and the loop each walk the elements without re-running a lazy
            // query; the selector is invoked twice per element.
            var elements = source as List<TSource> ?? source.ToList();
            // Min would throw on an empty list, so empty input yields nothing instead.
            if (elements.Count == 0) yield break;
            var target = elements.Min(selector);
            foreach (var element in elements)
            {
                if (selector.Invoke(element) != target) continue;
                yield return element;
            }
        }

        public static IEnumerable<TSource> SelectMax<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, int> selector)
        {
            var elements = source as List<TSource> ?? source.ToList();
            if (elements.Count == 0) yield break;
            var target = elements.Max(selector);
            foreach (var element in elements)
            {
                if (selector.Invoke(element) != target) continue;
                yield return element;
            }
        }

        /// <summary>
        /// Walks from the last element backward and stops at the first miss, without reordering the
        /// list: for 1,5,2,7 with x &gt; 1 it returns 3, and empty input returns 0.
        /// </summary>
        public static int ReverseAndCountWhile<T>(
            this IList<T> elements,
            Predicate<T> predicate)
        {
            var count = 0;
            for (var i = elements.Count - 1; i >= 0; i--)
            {
                if (!predicate.Invoke(elements[i])) break;
                count++;
            }

            return count;
        }

        public static void ForEach<T>(
            this IEnumerable<T> elements,
            Action<T> action)
        {
            foreach (var element in elements)
            {
                action.Invoke(element);
            }
        }
        
        /// <summary>
        /// Zero or a negative count runs the action no times.
        /// </summary>
        public static void TimesDo(this int times, Action action)
        {
            for (var i = 0; i < times; i++)
            {
                action.Invoke();
            }
        }
        
        /// <summary>
        /// When the sequence is empty, output stays null, so read it only after a true result; the
        /// list is created at the first element.
        /// </summary>
        public static bool ToListIfNotEmpty<T>(this IEnumerable<T> elements, out IList<T> output)
        {
            output = null;

            var isNotEmpty = false;
            foreach (var element in elements)
            {
                isNotEmpty = true;
                if (output == null) output = new List<T> {element};
                else output.Add(element);
            }

            return isNotEmpty;
        }
    }
}
