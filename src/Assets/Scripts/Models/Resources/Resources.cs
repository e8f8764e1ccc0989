/*
 * Holds an amount per resource type, built by chaining With calls. It compares by content: two
 * instances are equal when they hold the same types with exactly the same amounts.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings {
    public class Resources : IResources {
        private readonly IDictionary<ResourceType, float> _amounts = new Dictionary<ResourceType, float>();

        public Resources With(ResourceType type, int amount) {
            // Dictionary.Add throws when the type was already added, so each type can be set only
            // once.
            _amounts.Add(type, amount);
            return this;
        }

        public Resources With(ResourceType type, float amount) {
            _amounts.Add(type, amount);
            return this;
        }

        public float Amount(ResourceType type) {
            // Types never added read as zero.
            return _amounts.TryGetValue(type, out var amount)
                ? amount
                : 0;
        }
        
        protected bool Equals(Resources other) {
            if (_amounts.Count != other._amounts.Count)
                return false;

            foreach (var pair in _amounts) {
                // Amounts must match exactly. Since the counts are equal, finding each of this
                // side's keys in the other also proves both hold the same set of types.
                if (!other._amounts.TryGetValue(pair.Key, out var value) || value - pair.Value != 0)
                    return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((Resources) obj);
        }

        public override int GetHashCode() {
            return _amounts?.GetHashCode() ?? 0;
        }
    }
}
