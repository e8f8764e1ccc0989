/*
 * Holds a need's start value, 0 unless serialized data sets one, and its increase interval, 80
 * ticks by default, exposed through INeedBalancing.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class NeedBalancing : INeedBalancing
    {
        [SerializeField]
        private int startValue;

        public int StartValue => startValue;

        [SerializeField]
        private int increaseIntervalInTicks = 80;

        public int IncreaseIntervalInTicks => increaseIntervalInTicks;
    }
}
