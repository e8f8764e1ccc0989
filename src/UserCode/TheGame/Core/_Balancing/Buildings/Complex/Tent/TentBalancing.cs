/*
 * Tent balancing that adds a sleeping task balancing, created by its initializer, to the shared
 * building balancing fields.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Tent
{
    [System.Serializable]
    public class TentBalancing : BuildingBalancing
    {
        public TentSleepingTaskBalancing SleepingTask => sleepingTask;

        [SerializeField]
        private TentSleepingTaskBalancing sleepingTask = new TentSleepingTaskBalancing();
    }
}
