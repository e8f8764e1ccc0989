/*
 * Stores the round the fire was lit; the default -1 marks it unlit, which is the value the service
 * tests for.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.EternalFlame
{
    [Serializable]
    public class EternalFlameStateDto
    {
        public int FireIgnitedAtTick
        {
            get => fireIgnitedAtTick;
            set => fireIgnitedAtTick = value;
        }

        [SerializeField] private int fireIgnitedAtTick = -1;
    }
}
