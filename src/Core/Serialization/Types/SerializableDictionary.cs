using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Serialization.Types
{
    // A dictionary that Unity serializes: its entries are kept in a key list and a value list when saved.
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [SerializeField] private List<TKey> keys = new List<TKey>();
        [SerializeField] private List<TValue> values = new List<TValue>();

        public SerializableDictionary() { }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        public void OnBeforeSerialize()
        {
            keys = Keys.ToList();
            values = Values.ToList();
        }

        public void OnAfterDeserialize()
        {
            Clear();
            for (var i = 0; i < Math.Min(keys.Count, values.Count); i++)
            {
                this[keys[i]] = values[i];
            }
        }
    }
}
