/*
 * Serialized cohesion tuning: optional clamping bounds plus threshold inputs, all exposed through
 * read-only getters.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Cohesion
{
    [Serializable]
    public class CohesionBalancing
    {
        [Header("Cohesion values")]
        [SerializeField]
        private bool isCohesionClamped = true;
        /// <summary>
        /// NaughtyAttributes shows the bounds in the inspector only while clamping is on;
        /// AllowNesting lets ShowIf work inside this nested serializable class.
        /// </summary>
        [ShowIf(nameof(isCohesionClamped))]
        [AllowNesting]
        [SerializeField]
        private int minCohesion = -100;
        [ShowIf(nameof(isCohesionClamped))]
        [AllowNesting]
        [SerializeField]
        private int maxCohesion = 100;

        /// <summary>
        /// Threshold inputs: a base value and two multipliers, defaulting to 100, 0.5 and 25.
        /// </summary>
        [Header("Threshold")]
        [SerializeField]
        private int thresholdBaseValue = 100;
        [SerializeField]
        private float fearEffectMultiplier = 0.5f;
        [SerializeField]
        private float outpostMultiplier = 25f;

        public bool IsCohesionClamped => isCohesionClamped;
        
        public int MinCohesion => minCohesion;
        public int MaxCohesion => maxCohesion;
        public int ThresholdBaseValue => thresholdBaseValue;
        public float FearEffectMultiplier => fearEffectMultiplier;
        public float OutpostMultiplier => outpostMultiplier;
    }
}
