/*
 * Holds one saved resource in Unity-serializable fields and keeps its (tick, amount) history as
 * two parallel lists, which History zips back into tuples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Serialization.Types
{
    // One resource of a saved storage: its amount and its history of (tick, amount) entries.
    [Serializable]
    public class ResourceStorageRecord
    {
        [SerializeField] private ResourceType type;
        [SerializeField] private float amount;
        /// <summary>
        /// historyTicks[i] and historyAmounts[i] form one entry, and the constructor appends to
        /// both together so their lengths stay equal.
        /// </summary>
        [SerializeField] private List<int> historyTicks = new List<int>();
        [SerializeField] private List<float> historyAmounts = new List<float>();

        public ResourceStorageRecord() { }

        public ResourceStorageRecord(ResourceType type, float amount)
        {
            this.type = type;
            this.amount = amount;
        }

        public ResourceStorageRecord(ResourceType type, float amount, IEnumerable<Tuple<int, float>> history) : this(type, amount)
        {
            foreach (var (tick, historyAmount) in history)
            {
                historyTicks.Add(tick);
                historyAmounts.Add(historyAmount);
            }
        }

        public ResourceType Type => type;
        public float Amount => amount;
        /// <summary>
        /// Builds a new list on every read, so edits to it are not stored; if the lists held 3 and
        /// 2 items, Zip would yield 2 entries.
        /// </summary>
        public IList<Tuple<int, float>> History => historyTicks.Zip(historyAmounts, Tuple.Create).ToList();
    }
}
