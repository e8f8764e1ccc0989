/*
 * Builds a resource storage that accepts exactly one type, by passing a one-element array to each
 * of the three base-class constructor forms.
 */
using System;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public class SingleTypeResourceStorage : ResourceStorage
    {
        public SingleTypeResourceStorage(ResourceType type) : base(new[] { type })
        {
        }

        public SingleTypeResourceStorage(ResourceType type, float capacity) : base(capacity, new[] { type })
        {
        }

        public SingleTypeResourceStorage(ResourceType type, Func<float> capacity) : base(capacity, new[] { type })
        {
        }
    }
}
