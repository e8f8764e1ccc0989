/*
 * Serialized shadow death factors, a base factor defaulting to 0.01 and a distance-from-fire
 * factor defaulting to 0.2, exposed read-only.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death.Shadow
{
    [Serializable]
    public class ShadowDeathBalancing
    {
        [SerializeField]
        private float baseFactor = 0.01f;
        [SerializeField]
        private float distanceFromFireFactor = 0.2f;

        public float BaseFactor => baseFactor;
        public float DistanceFromFireFactor => distanceFromFireFactor;
    }
}
