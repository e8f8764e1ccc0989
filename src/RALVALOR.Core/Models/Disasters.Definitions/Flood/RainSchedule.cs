/*
 * Holds three inspector-editable tick values for flood rain. Their defaults are -480 for the light
 * rain start, 0 for the heavy rain start and 2400 for the heavy rain end.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood
{
    [Serializable]
    public class RainSchedule
    {
        [SerializeField] private int lightRainStart = -480;
        [SerializeField] private int heavyRainStart;
        [SerializeField] private int heavyRainEnd = 2400;

        public int LightRainStart => lightRainStart;
        public int HeavyRainStart => heavyRainStart;
        public int HeavyRainEnd => heavyRainEnd;
    }
}
