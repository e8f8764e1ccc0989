/*
 * Pairs a resource type with a float in Unity-serializable fields, and Deconstruct lets callers
 * write var (type, value) = tuple.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Serialization.Types
{
    [Serializable]
    public class ResourceTypeFloatTuple
    {
        [SerializeField] private ResourceType resourceType;
        [SerializeField] private float value;

        /// <summary>
        /// Leaves the type at the enum's zero value and the value at 0.
        /// </summary>
        public ResourceTypeFloatTuple() { }

        public ResourceTypeFloatTuple(ResourceType resourceType, float value)
        {
            this.resourceType = resourceType;
            this.value = value;
        }

        public void Deconstruct(out ResourceType resourceType, out float value)
        {
            resourceType = this.resourceType;
            value = this.value;
        }
    }
}
