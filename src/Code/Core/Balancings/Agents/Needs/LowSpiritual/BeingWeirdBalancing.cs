/*
 * Holds when agents start acting weird: a daily chance kept within 0 to 1 by Range, a start time
 * and a window length in ticks. It also holds the task settings that apply once the behaviour
 * starts.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs.LowSpiritual
{
    [Serializable]
    public class BeingWeirdBalancing
    {
        [Header("Application")]
        [Tooltip("The probability for each agent once per day to start acting weird.")]
        [SerializeField]
        [Range(0f, 1f)]
        private float applicationProbability = 0.3f;

        public float ApplicationProbability => applicationProbability;

        [InfoBox("This acts like a window in which an agent can start acting weird, " +
            "if the agent is decided to start acting weird." +
            "The tick is selected between (00:00 + minTimeToStartActingWeird) to " +
            "(minTimeToStartActingWeird + maxTimeToStartActingWeird).", EInfoBoxType.Normal)]
        [SerializeField]
        private int minTimeToStartActingWeird = 8 * 50;

        public int MinTimeToStartActingWeird => minTimeToStartActingWeird;

        [SerializeField]
        private int maxRangeTimeToStartActingWeird = 8 * 60;

        public int MaxRangeTimeToStartActingWeird => maxRangeTimeToStartActingWeird;

        [Header("Tasks")]
        [SerializeField]
        private BeingWeirdTaskBalancing beingWeirdTask = new BeingWeirdTaskBalancing();

        public BeingWeirdTaskBalancing BeingWeirdTask => beingWeirdTask;
    }
}
