/*
 * Plain serialized per-building settings exposed through IBuildingBalancing; each getter returns
 * its field unchanged with no modifications applied, so these are the raw base numbers.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings
{
    [Serializable]
    public class BuildingBalancing : IBuildingBalancing
    {
        [UnityEngine.SerializeField]
        private ResourcesBalancing costs = new ResourcesBalancing();

        /// <summary>
        /// Initializer defaults are area radius 1, one assignable agent, no secondary agents, local
        /// storage 20, explore radius 2 and a refund fraction of 0.33.
        /// </summary>
        [UnityEngine.SerializeField]
        private int areaRadius = 1;
        
        [UnityEngine.SerializeField]
        private int numberOfAssignableAgents = 1;
        
        [UnityEngine.SerializeField]
        private int numberOfSecondaryAssignableAgents;
        
        [UnityEngine.SerializeField]
        private int localStorageCapacity = 20;

        [UnityEngine.SerializeField]
        private int exploreRadius = 2;
        
        [UnityEngine.SerializeField]
        private float refundFraction = 0.33f;
        
        /// <summary>
        /// Exposes the ResourcesBalancing field through the IResources interface, so callers only
        /// see the interface members.
        /// </summary>
        public IResources Costs => costs;

        public int LocalStorageCapacity => localStorageCapacity;
        public int AreaRadius => areaRadius;
        public int NumberOfAssignableAgents => numberOfAssignableAgents;
        public int NumberOfSecondaryAssignableAgents => numberOfSecondaryAssignableAgents;
        public int ExploreRadius => exploreRadius;
        public float RefundFraction => refundFraction;
    }
}
