/*
 * Holds serialized tuning for philosophy sentiment changes: a change factor, a rubber-band factor
 * defaulting to 0.01 and an interval of 480 ticks. All three are exposed read-only without
 * calculation.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Philosophies
{
    [Serializable]
    public class PhilosophiesBalancing
    {
        [SerializeField] private float sentimentChangeFactor = 1f;
        [SerializeField] private float sentimentChangeRubberBandFactor = 0.01f;
        [SerializeField] private int sentimentChangeIntervalInTicks = 480;

        public float SentimentChangeFactor => sentimentChangeFactor;
        public float SentimentChangeRubberBandFactor => sentimentChangeRubberBandFactor;
        public int SentimentChangeIntervalInTicks => sentimentChangeIntervalInTicks;
    }
}
