/*
 * Tracks clusters of light-emitting buildings and answers whether two positions fall in the same
 * one. Initialize subscribes to every building that emits light and passes its effective radius to
 * UpdateClusters whenever the radius or its modifiers change. Position lookups read _clusters,
 * while FindCluster and CreateCluster work on _updatedClusters. New clusters are taken from a
 * shared object pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Light {

    public partial class FireLightClusterService : IFireLightClusterService, IInitializable {

        private static readonly object ClusterLock = new();

        private readonly IBuildingService _buildingService;

        private IList<FireLightCluster> _clusters        = new List<FireLightCluster>();
        private IList<FireLightCluster> _updatedClusters = new List<FireLightCluster>();

        [Inject]
        public FireLightClusterService(
            IBuildingService buildingService
        ) {
            _buildingService = buildingService;
        }

        public bool IsInSameCluster(Position position, Position otherPosition) {
            var index = ClusterIndex(position);
            // A position in no cluster gives -1, so two unclustered positions are never reported
            // as sharing a cluster.
            return index >= 0 && index == ClusterIndex(otherPosition);
        }

        public void Initialize() {
            _buildingService.Observe(
                    building => building is IHasLightEmitting lightEmitting
                        ? Observable.Merge(
                            lightEmitting.Light.OnEffectiveRadiusChangedAsObservable().DistinctUntilChanged(),
                            lightEmitting.Light.OnModifiersChangedAsObservable().Select(_ => lightEmitting.Light.EffectiveRadius)
                        )
                        : Observable.Empty<int>()
                )
                .Subscribe(UpdateClusters)
                .AddToScene();
        }

        /// <summary>
        /// Returns the first connected cluster in list order, or null when none is connected.
        /// </summary>
        private FireLightCluster FindCluster(IHasLightEmitting hasLightEmitting) {
            foreach (var cluster in _updatedClusters) {
                if (cluster.IsConnectedTo(hasLightEmitting)) {
                    return cluster;
                }
            }
            return null;
        }

        private FireLightCluster CreateCluster() {
            var result = FireLightCluster.ObjectPool.Get();
            _updatedClusters.Add(result);
            return result;
        }

        private int ClusterIndex(Position position) {
            var clusters = this._clusters;
            // Returns the first matching index, so a position contained by several clusters maps
            // to the earliest one.
            for (var index = 0; index < clusters.Count; index++) {
                var cluster = clusters[index];
                if (cluster.Contains(position)) {
                    return index;
                }
            }
            return -1;
        }
    }

}
