/*
 * Stores the round when tribe fear was last above the threshold; it starts at 0, so an untouched
 * state counts from round 0.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.PeaceOfMind
{
    [Serializable]
    public class PeaceOfMindStateDto
    {
        public int FearWasLastTimeAboveThresholdAtTick
        {
            get => fearWasLastTimeAboveThresholdAtTick;
            set => fearWasLastTimeAboveThresholdAtTick = value;
        }

        [SerializeField] private int fearWasLastTimeAboveThresholdAtTick;
    }
}
