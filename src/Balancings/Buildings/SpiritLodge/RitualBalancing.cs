/*
 * Serialized ritual phase timings for the spirit lodge, in ticks, plus how much a ritual changes
 * the spiritual need, each exposed read-only for IRitualBalancing.
 */
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [System.Serializable]
    public class RitualBalancing : IRitualBalancing
    {
        /// <summary>
        /// By default calling the tribe, the ongoing ritual and the cooldown take 40 ticks each,
        /// and the ending step takes 6.
        /// </summary>
        [SerializeField] private int callingTheTribeTicks = 40;
        public int CallingTheTribeTicks => callingTheTribeTicks;

        [SerializeField] private int ritualOngoingTicks = 40;

        public int RitualOngoingTicks => ritualOngoingTicks;

        [InfoBox(
            "The ending step is only used as an intermediate step to the cooldown step. Changing this value will not change the ritual duration, but subtract from the cooldown duration.")]
        [SerializeField]
        private int endingTicks = 6;

        public int EndingTicks => endingTicks;

        [SerializeField] private int cooldownTicks = 40;

        public int CooldownTicks => cooldownTicks;
        
        [SerializeField] private int spiritualNeedChange = 2;
        
        public int SpiritualNeedChange => spiritualNeedChange;
    }
}
