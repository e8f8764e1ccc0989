/*
 * Holds in-camp wander and stare probabilities and a stare duration of 20. A class of the same
 * name in the LowSpiritual namespace has other defaults, and BeingWeirdBalancing resolves to that
 * class.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class BeingWeirdTaskBalancing
    {
        [SerializeField]
        private float inCampWanderProbability = 0.5f;

        public float InCampWanderProbability => inCampWanderProbability;

        [SerializeField]
        private float inCampStareProbability = 0.3f;

        public float InCampStareProbability => inCampStareProbability;

        [SerializeField]
        private int inCampStareDuration = 20;

        public int InCampStareDuration => inCampStareDuration;
    }
}
