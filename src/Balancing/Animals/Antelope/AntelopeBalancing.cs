/*
 * Stores serialized antelope stats and three behaviour weights, each exposed read-only.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Animals.Antelope
{
    [Serializable]
    public class AntelopeBalancing
    {
        [SerializeField] private int health = 1;
        [SerializeField] private int amountOfMeat = 1;
        /// <summary>
        /// The three weight defaults add up to exactly 1 (0.03 + 0.07 + 0.9). Edited values are not
        /// checked against that total here.
        /// </summary>
        [SerializeField] private float walkToHerdCenterP = 0.03f;
        [SerializeField] private float walkAroundP = 0.07f;
        [SerializeField] private float idleP = 0.9f;
        public int Health => health;
        public int AmountOfMeat => amountOfMeat;
        public float WalkAroundP => walkAroundP;
        public float WalkToHerdCenterP => walkToHerdCenterP;
        public float IdleP => idleP;
    }
}
