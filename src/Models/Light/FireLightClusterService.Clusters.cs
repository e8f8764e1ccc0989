/*
 * Rebuilds the fire light clusters from the lit light-emitting buildings. Each cluster grows from
 * one building until no remaining building matches it, and the new set then replaces the old one,
 * whose clusters go back to the pool.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Light {

    public partial class FireLightClusterService {

        // Groups the burning fires whose light reaches each other into clusters.
        private void UpdateClusters(int _) {
            lock (ClusterLock) {
                var remaining = _buildingService.GetBuildingsOfType<IHasLightEmitting>()
                    .Where(building => building.Light.Active)
                    .ToList();

                while (remaining.Count > 0) {
                    var cluster = CreateCluster();
                    cluster.Add(remaining[0]);
                    remaining.RemoveAt(0);

                    var grown = true;
                    // Repeats full passes while any building joined, since each Add changes the
                    // cluster that FindCluster is compared against.
                    while (grown) {
                        grown = false;
                        // Walks backwards so that RemoveAt does not shift the indices still to be
                        // visited.
                        for (var index = remaining.Count - 1; index >= 0; index--) {
                            if (FindCluster(remaining[index]) == cluster) {
                                cluster.Add(remaining[index]);
                                remaining.RemoveAt(index);
                                grown = true;
                            }
                        }
                    }
                }

                // Swaps the two lists: the old list is emptied after its clusters return to the
                // pool, then reused for the next update.
                var oldClusters = _clusters;
                _clusters = _updatedClusters;
                foreach (var oldCluster in oldClusters) {
                    FireLightCluster.ObjectPool.Release(oldCluster);
                }
                oldClusters.Clear();
                _updatedClusters = oldClusters;
            }
        }
    }

}
