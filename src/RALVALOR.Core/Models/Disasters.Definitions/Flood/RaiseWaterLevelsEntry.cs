/*
 * Serializable pair of a tick and a target fraction of tiles with water. Both are set once in the
 * constructor and exposed read-only, and the class has no parameterless constructor.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood
{
    [Serializable]
    public class RaiseWaterLevelsEntry
    {
        [SerializeField] private int raiseAtTick;
        [SerializeField] private float newPercentageOfTilesWithWater;

        public RaiseWaterLevelsEntry(int raiseAtTick, float newPercentageOfTilesWithWater)
        {
            this.raiseAtTick = raiseAtTick;
            this.newPercentageOfTilesWithWater = newPercentageOfTilesWithWater;
        }

        public int RaiseAtTick => raiseAtTick;
        public float NewPercentageOfTilesWithWater => newPercentageOfTilesWithWater;
    }
}
