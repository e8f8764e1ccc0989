/*
 * Serializable tuning for a growing resource: a cap on the number of resources, a growth block and
 * an overflow block. Each nested class keeps its values in private inspector fields. The outer
 * class exposes those blocks only as the read-only IGrowthBalancing and IOverflowGrowth
 * interfaces. Code typed against those interfaces therefore sees getters only.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace RALVALOR.Core.Balancings.GrowingResources
{
    [Serializable]
    public class GrowingResourceBalancing
    {
        [Serializable]
        public class GrowthBalancing : IGrowthBalancing
        {
            /// <summary>
            /// The range accepts -1 as well as 0 to 20. With no initializer, the field starts at 0.
            /// </summary>
            [Range(-1, 20)]
            [SerializeField]
            private int noGrowthCount;
            public int NoGrowthCount => noGrowthCount;
            
            [Range(0, 20)]
            [SerializeField]
            private int slowGrowthMaxCount = 2;
            public int SlowGrowthMaxCount => slowGrowthMaxCount;
            /// <summary>
            /// The probabilities here and below carry no Range attribute, so the inspector does not
            /// clamp them to 0 to 1.
            /// </summary>
            [SerializeField]
            private float slowGrowthP = 0.05f;
            public float SlowGrowthP => slowGrowthP;
            [SerializeField]
            private float normalGrowthP = 0.1f;
            public float NormalGrowthP => normalGrowthP;
        }

        [Serializable]
        public class OverflowGrowthBalancing : IOverflowGrowth
        {
            /// <summary>
            /// Both overflow fields have no initializer, so a fresh object starts with a minimum
            /// count of 0 and a probability of 0.
            /// </summary>
            [Range(0, 20)]
            [SerializeField]
            private int overflowMinCount;
            public int OverflowMinCount => overflowMinCount;
            [SerializeField]
            private float overflowP;
            public float OverflowP => overflowP;
        }

        /// <summary>
        /// Unlike the other settings, this is a public field, so any code holding the object can
        /// overwrite it. The inspector still limits it to 0 to 20.
        /// </summary>
        [Range(0, 20)]
        public int maximumNumberOfResources = 7;

        [SerializeField]
        private GrowthBalancing growth = new GrowthBalancing();
        public IGrowthBalancing Growth => growth;

        [SerializeField]
        private OverflowGrowthBalancing overflowGrowth = new OverflowGrowthBalancing();
        public IOverflowGrowth OverflowGrowth => overflowGrowth;

        public interface IGrowthBalancing
        {
            int NoGrowthCount { get; }
            int SlowGrowthMaxCount { get; }
            float SlowGrowthP { get; }
            float NormalGrowthP { get; }
        }

        public interface IOverflowGrowth
        {
            int OverflowMinCount { get; }
            float OverflowP { get; }
        }
    }
}
