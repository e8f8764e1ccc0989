/*
 * Holds serialized panic tuning values: a threshold, separate positive and negative change factors
 * and a change interval in ticks. Each is exposed through a read-only property with no further
 * calculation.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Panic
{
    [Serializable]
    public class PanicBalancing
    {
        [SerializeField] private int threshold = 50;
        [SerializeField] private float positiveChangeFactor = 0.5f;
        [SerializeField] private float negativeChangeFactor = 0.5f;
        [SerializeField] private int changeIntervalInTicks = 480;
        
        public int Threshold => threshold;
        public float PositiveChangeFactor => positiveChangeFactor;
        public float NegativeChangeFactor => negativeChangeFactor;
        public int ChangeIntervalInTicks => changeIntervalInTicks;
    }
}
