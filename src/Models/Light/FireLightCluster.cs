/*
 * Groups light emitters into a cluster that answers whether a position lies inside any member's
 * light, or whether another emitter's light overlaps the cluster. Instances come only from the
 * shared pool. Releasing one empties its entries, so a reused cluster starts empty.
 */
using System.Collections.Generic;
using UnityEngine.Pool;

namespace RALVALOR.Core.Models.Light {

    public class FireLightCluster {

        public static readonly IObjectPool<FireLightCluster> ObjectPool = new ObjectPool<FireLightCluster>(
            () => new FireLightCluster(),
            actionOnRelease: lightCluster => lightCluster.Clear()
        );

        private readonly IList<Entry> _entries = new List<Entry>();

        private FireLightCluster() { }

        private void Clear() {
            _entries.Clear();
        }

        public void Add(IHasLightEmitting hasLightEmitting) {
            _entries.Add(new Entry(hasLightEmitting));
        }

        public bool Contains(Position position) {
            for (var index = 0; index < _entries.Count; index++) {
                var entry = _entries[index];
                // The comparison is strict, so a position exactly at the outer radius counts as
                // outside the light.
                if (entry.Center.DistanceTo(position) < entry.OuterRadius) {
                    return true;
                }
            }
            return false;
        }

        public bool IsConnectedTo(IHasLightEmitting hasLightEmitting) {
            foreach (var entry in _entries) {
                // Two circles overlap when the distance between centres is below the sum of their
                // radii; radii 3 and 4 at distance 7 are not connected.
                if (entry.Center.DistanceTo(hasLightEmitting.Center) < entry.OuterRadius +
                    hasLightEmitting.Light.OuterRadius) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Center and radius are copied when the emitter is added, so later changes to that emitter
        /// are not seen by this cluster.
        /// </summary>
        private readonly struct Entry {
            public Entry(IHasLightEmitting hasLightEmitting) {
                Center = hasLightEmitting.Center;
                OuterRadius = hasLightEmitting.Light.OuterRadius;
            }
            public Position Center { get; }
            public int OuterRadius { get; }
        }

    }

}
