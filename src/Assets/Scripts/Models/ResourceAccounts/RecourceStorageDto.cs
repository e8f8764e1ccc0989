/*
 * Serializable snapshot of a storage's amounts: the constructor turns an amount map into one
 * ResourceStorageRecord per resource type, and adds that type's history list only when the history
 * map has an entry for it.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using IDto = RALVALOR.Core.Persistence.IDto;
using UnityEngine;

namespace RALVALOR.Core.Models.ResourceStorages
{
    [Serializable]
    public class ResourceStorageDto : IDto
    {
        [SerializeField] private List<ResourceStorageRecord> amounts;
        public ResourceStorageDto() { }

        /// <summary>
        /// Without a history map, every record is built through the two-argument record
        /// constructor, with no history.
        /// </summary>
        public ResourceStorageDto(IDictionary<ResourceType, float> amounts) : this(amounts,
            new Dictionary<ResourceType, List<Tuple<int, float>>>()) { }

        public ResourceStorageDto(IDictionary<ResourceType, float> amounts,
            Dictionary<ResourceType, List<Tuple<int, float>>> history)
        {
            this.amounts = new List<ResourceStorageRecord>();
            foreach (var (key, value) in amounts)
            {
                this.amounts.Add(!history.ContainsKey(key)
                    ? new ResourceStorageRecord(key, value)
                    : new ResourceStorageRecord(key, value, history[key]));
            }
        }

        public List<ResourceStorageRecord> Data => amounts;
    }
}
