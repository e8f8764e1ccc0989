/*
 * Serialized, read-only tuning values for agents acting weird, plus the nested settings for the
 * related task. Defaults: a probability of 0.3, a minimum time of 400, a range value of 80.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class BeingWeirdBalancing
    {
        [SerializeField]
        private float applicationProbability = 0.3f;

        [SerializeField]
        private int minTimeToStartActingWeird = 400;

        [SerializeField]
        private int maxRangeTimeToStartActingWeird = 80;

        [SerializeField]
        private BeingWeirdTaskBalancing beingWeirdTask = new BeingWeirdTaskBalancing();

        public float ApplicationProbability => applicationProbability;
        public int MinTimeToStartActingWeird => minTimeToStartActingWeird;
        public int MaxRangeTimeToStartActingWeird => maxRangeTimeToStartActingWeird;

        public BeingWeirdTaskBalancing BeingWeirdTask => beingWeirdTask;
    }
}
