/*
 * Holds serialized riot tuning: a threshold, positive and negative change factors that both
 * default to 1, and a 480-tick change interval. All are exposed read-only without calculation.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Riot
{
    [Serializable]
    public class RiotBalancing
    {
        [SerializeField] private int threshold = 50;
        [SerializeField] private float positiveChangeFactor = 1f;
        [SerializeField] private float negativeChangeFactor = 1f;
        [SerializeField] private int changeIntervalInTicks = 480;

        public int Threshold => threshold;
        public float PositiveChangeFactor => positiveChangeFactor;
        public float NegativeChangeFactor => negativeChangeFactor;
        public int ChangeIntervalInTicks => changeIntervalInTicks;
    }
}
