/*
 * Adds a RemoveAll extension that deletes every dictionary entry whose key matches a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util
{
    public static class DictionaryExtensions
    {
        public static void RemoveAll<TKey, TValue>(
            this IDictionary<TKey, TValue> dictionary, 
            Predicate<TKey> predicate
        ) {
            // Matching keys are copied to an array first, because removing from a Dictionary while
            // enumerating its Keys throws.
            TKey[] keys = dictionary.Keys.Where(k => predicate(k)).ToArray();

            foreach (var key in keys)
            {
                dictionary.Remove(key);
            }
        }
    }
}
