/*
 * Stores the round when tribe discontent was last above the threshold; it starts at 0, so an
 * untouched state counts from round 0.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.CreaturesOfComfort
{
    [Serializable]
    public class CreaturesOfComfortStateDto
    {
        public int DiscontentWasLastTimeAboveThresholdAtTick
        {
            get => discontentWasLastTimeAboveThresholdAtTick;
            set => discontentWasLastTimeAboveThresholdAtTick = value;
        }

        [SerializeField] private int discontentWasLastTimeAboveThresholdAtTick;
    }
}
