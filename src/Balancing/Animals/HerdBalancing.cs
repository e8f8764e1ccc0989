/*
 * Serialized herd timing values in ticks, exposed read-only and through IHerdBalancing.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Animals
{
    [Serializable]
    public class HerdBalancing : IHerdBalancing
    {
        [SerializeField] private int extinctGrowthInTicks = 200;
        /// <summary>
        /// The defaults give a growth window of 20 to 50 ticks. Nothing here enforces that the
        /// minimum stays at or below the maximum.
        /// </summary>
        [SerializeField] private int minimumGrowthInTicks = 20;
        [SerializeField] private int maximumGrowthInTicks = 50;
        [SerializeField] private int flightModeDurationInTicks = 50;
        public int ExtinctGrowthInTicks => extinctGrowthInTicks;
        public int MinimumGrowthInTicks => minimumGrowthInTicks;
        public int MaximumGrowthInTicks => maximumGrowthInTicks;
        public int FlightModeDurationInTicks => flightModeDurationInTicks;

    }
}
