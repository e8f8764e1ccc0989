/*
 * Tent sleeping task length, 14 ticks by default, read-only through SleepingTicks.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Tent
{
    [System.Serializable]
    public class TentSleepingTaskBalancing
    {
        public int SleepingTicks => sleepingTicks;

        [SerializeField]
        private int sleepingTicks = 14;
    }
}
