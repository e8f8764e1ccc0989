/*
 * Holds the in-camp task settings referenced by BeingWeirdBalancing. The wander and stare
 * probabilities default to .65 and .35, which add up to 1, and the stare duration defaults to 20.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs.LowSpiritual
{
    [Serializable]
    public class BeingWeirdTaskBalancing
    {
        [Header("In camp")]
        [SerializeField]
        private float inCampWanderProbability = 0.65f;

        public float InCampWanderProbability => inCampWanderProbability;

        [SerializeField]
        private float inCampStareProbability = 0.35f;

        public float InCampStareProbability => inCampStareProbability;

        [SerializeField]
        private int inCampStareDuration = 20;

        public int InCampStareDuration => inCampStareDuration;
    }
}
