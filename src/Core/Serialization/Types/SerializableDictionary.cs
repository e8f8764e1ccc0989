using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Serialization.Types
{
    /// <summary>
    ///     Dictionary that Unity can serialize: the entries are kept in two serialized lists of keys and values
    ///     (same index, same entry).
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        [SerializeField] private List<TKey> keys = new();
        [SerializeField] private List<TValue> values = new();

        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
        {
            foreach (var pair in dictionary)
            {
                Add(pair.Key, pair.Value);
            }
        }

        public TValue this[TKey key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException($"{key} not found");
            set
            {
                var index = keys.IndexOf(key);
                if (index < 0)
                {
                    Add(key, value);
                }
                else
                {
                    values[index] = value;
                }
            }
        }

        public ICollection<TKey> Keys => keys.ToList();

        public ICollection<TValue> Values => values.ToList();

        public int Count => keys.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (keys.Contains(key))
            {
                throw new ArgumentException($"An item with the key {key} has already been added", nameof(key));
            }

            keys.Add(key);
            values.Add(value);
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public bool ContainsKey(TKey key) => keys.Contains(key);

        public bool Contains(KeyValuePair<TKey, TValue> item) =>
            TryGetValue(item.Key, out var value) && EqualityComparer<TValue>.Default.Equals(value, item.Value);

        public bool TryGetValue(TKey key, out TValue value)
        {
            var index = keys.IndexOf(key);
            value = index < 0 ? default : values[index];
            return index >= 0;
        }

        public bool Remove(TKey key)
        {
            var index = keys.IndexOf(key);
            if (index < 0)
            {
                return false;
            }

            keys.RemoveAt(index);
            values.RemoveAt(index);
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public void Clear()
        {
            keys.Clear();
            values.Clear();
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            foreach (var pair in this)
            {
                array[arrayIndex++] = pair;
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (var i = 0; i < keys.Count; i++)
            {
                yield return new KeyValuePair<TKey, TValue>(keys[i], values[i]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
