/*
 * Stone pit task timing and yield settings, read-only through getters. By default, stone mining
 * takes 60 ticks and yields 1 stone per mining and 1 per rock, and copper ore to carry is 1.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.StonePit
{
    [System.Serializable]
    public class StonePitTaskBalancing
    {
        public int MineStoneTicks => mineStoneTicks;

        [Header("Stone mining")]
        [SerializeField]
        private int mineStoneTicks = 60;

        public int NumberOfStonesPerMining => numberOfStonesPerMining;

        [SerializeField]
        private int numberOfStonesPerMining = 1;

        public int NumberOfStonesPerRock => numberOfStonesPerRock;

        [SerializeField]
        private int numberOfStonesPerRock = 1;

        /// <summary>
        /// A float, unlike the integer stone counts.
        /// </summary>
        public float NumberOfCopperOreToCarry => numberOfCopperOreToCarry;

        [Header("Copper ore mining")]
        [SerializeField]
        private float numberOfCopperOreToCarry = 1;
    }
}
