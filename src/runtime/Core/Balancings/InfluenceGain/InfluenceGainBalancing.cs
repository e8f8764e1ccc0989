/*
 * Serializable influence gain settings: a base increase of 5, and a divider named for the time
 * since the last riot, 12 * 1000 = 12000 by default.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.InfluenceGain
{
    [Serializable]
    public class InfluenceGainBalancing
    {
        [SerializeField] private int baseIncrease = 5;
        public int BaseIncrease => baseIncrease;

        [SerializeField] private int timeSinceLastRiotDivider = 12 * 1000;
        public int TimeSinceLastRiotDivider => timeSinceLastRiotDivider;
    }
}
