/*
 * Per-phase tick lengths for the eclipse ritual, plus its influence cost, served through
 * IEclipseRitualBalancing getters. The defaults are 40 ticks for calling the tribe, 40 ongoing, 6
 * ending and 40 cooldown, with a cost of 50 influence.
 */
using UnityEngine;
using NaughtyAttributes;

namespace RALVALOR.Core.Balancings.Buildings.TheFire
{
    [System.Serializable]
    public class EclipseRitualBalancing : IEclipseRitualBalancing
    {
        public int CallingTheTribeTicks => callingTheTribeTicks;

        [SerializeField]
        private int callingTheTribeTicks = 40;

        public int RitualOngoingTicks => ritualOngoingTicks;

        [SerializeField]
        private int ritualOngoingTicks = 40;

        public int EndingTicks => endingTicks;

        [SerializeField]
        [InfoBox("The ending step is only used as an intermediate step to the cooldown step. Changing this value will not change the ritual duration, but subtract from the cooldown duration.")]
        private int endingTicks = 6;

        public int CooldownTicks => cooldownTicks;
        [SerializeField]
        private int cooldownTicks = 40;

        public int CostsInInfluence => costsInInfluence;

        /// <summary>
        /// The Header only groups the field in the inspector, and the cost is a whole number of
        /// influence.
        /// </summary>
        [Header("Costs")]
        [SerializeField]
        private int costsInInfluence = 50;
    }
}
