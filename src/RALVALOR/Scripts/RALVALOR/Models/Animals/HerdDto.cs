/*
 * Serializable snapshot of a herd's id, size, centre, optional flight destination and tick
 * counters, made by Herd.ToDto and turned back into a Herd by AnimalService.Load. The flight
 * destination is stored with a has-flag, so a saved null reads back as null.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    [Serializable]
    public class HerdDto : IDto<int>
    {
        [SerializeField] private int id;
        [SerializeField] private HerdSizeDto size;
        [SerializeField] private int[] center;
        [SerializeField] private bool hasFlightDestination;
        [SerializeField] private int[]? flightDestination;
        /// <summary>
        /// Saved raw; Herd compares it with the flight duration to decide whether the stored
        /// destination is still active.
        /// </summary>
        [SerializeField] private int ticksSinceLastDied;
        [SerializeField] private int ticksSinceLastSpawn;
        
        /// <summary>
        /// Takes ticksSinceLastDied before ticksSinceLastSpawn, the reverse of the Herd load
        /// constructor, so arguments must be matched by name.
        /// </summary>
        public HerdDto(int id, HerdSizeDto size, int[] center, int[]? flightDestination, int ticksSinceLastDied, int ticksSinceLastSpawn)
        {
            this.id = id;
            this.size = size;
            this.center = center;
            this.hasFlightDestination = flightDestination != null;
            this.flightDestination = flightDestination;
            this.ticksSinceLastDied = ticksSinceLastDied;
            this.ticksSinceLastSpawn = ticksSinceLastSpawn;
        }

        public HerdDto() { }

        public int Id => id;
        public HerdSizeDto Size => size;
        public int[] Center => center;
        public int[]? FlightDestination => hasFlightDestination ? flightDestination : null;
        public int TicksSinceLastDied => ticksSinceLastDied;
        public int TicksSinceLastSpawn => ticksSinceLastSpawn;
    }
}
