/*
 * Maps each WaterLevel to a movement cost multiplier stored in a serialized float; the defaults
 * rise from 1 for None through 1.5 and 2 to 5 for High.
 */
using System;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Movement
{
    [Serializable]
    public class WaterMovementCosts : IWaterMovementCosts
    {
        [SerializeField]
        private float noneMultiplier = 1f;

        [SerializeField]
        private float lowMultiplier = 1.5f;

        [SerializeField]
        private float mediumMultiplier = 2f;

        [SerializeField]
        private float highMultiplier = 5f;

        /// <summary>
        /// Example: with the defaults, WaterLevel.Medium returns 2. Any value outside the four
        /// listed levels throws ArgumentOutOfRangeException instead of falling back to a
        /// multiplier.
        /// </summary>
        public float GetMovementCostsMultiplier(WaterLevel waterLevel) => waterLevel switch
        {
            WaterLevel.None => noneMultiplier,
            WaterLevel.Low => lowMultiplier,
            WaterLevel.Medium => mediumMultiplier,
            WaterLevel.High => highMultiplier,
            _ => throw new ArgumentOutOfRangeException(nameof(waterLevel), waterLevel, null),
        };
    }
}
