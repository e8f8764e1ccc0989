/*
 * Runs one herd's growth and flight state on game ticks. Tick counts ticks since the last death
 * and the last spawn. Once the wait has passed, from HerdGrowthCalculator or the extinct wait when
 * the herd is empty, it raises OnAnimalShouldSpawnAt at the herd centre, and the listener creates
 * the animal and adds it to Members. SetFlightDestination picks a point on the radius away from a
 * threat, and FlightDestination reports it only while few enough ticks have passed since that
 * death.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Animals;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    public class Herd<T> : IHerd<T> where T : class, IAnimal
    {
        private readonly IHerdBalancing _balancing;
        private readonly HerdSize _size;
        private readonly Position _center;
        private readonly HerdModifiers _modifiers;
        private int _ticksSinceLastSpawn;
        private Position? _flightDestination;

        public int Id { get; }
        
        public event AnimalShouldSpawnAtHandler? OnAnimalShouldSpawnAt;

        /// <summary>
        /// Load constructor restoring flight state and counters; note it takes ticksSinceLastSpawn
        /// before ticksSinceLastDied.
        /// </summary>
        public Herd(int id, IHerdBalancing balancing, HerdSize size, Position center, Position? flightDestination, HerdModifiers modifiers,
            int ticksSinceLastSpawn, int ticksSinceLastDied) : this(id, balancing, size, center, modifiers)
        {
            _flightDestination = flightDestination;
            _ticksSinceLastSpawn = ticksSinceLastSpawn;
            _ticksSinceLastDied = ticksSinceLastDied;
        }

        /// <summary>
        /// A new herd starts at -1 with no flight destination, so FlightDestination stays null
        /// until the first death.
        /// </summary>
        private int _ticksSinceLastDied = -1;

        public IList<T> Members { get; } = new List<T>();

        /// <summary>
        /// A new herd starts with a zero spawn counter and no flight destination.
        /// </summary>
        public Herd(int id, IHerdBalancing balancing, HerdSize size, Position center, HerdModifiers modifiers)
        {
            Id = id;
            
            _balancing = balancing;
            _size = size;
            _center = center;
            _modifiers = modifiers;
        }

        public bool IsWithingRadius(Position position)
        {
            // Uses the fixed spawn centre, not HerdCenter, so members stay bound to the original
            // area even as their positions drift.
            return position.DistanceTo(_center) <= Radius;
        }

        private int Radius => _size.Radius;

        /// <summary>
        /// Follows the members' positions while any exist and falls back to the fixed centre when
        /// the herd is empty.
        /// </summary>
        public Position HerdCenter => Members.Any() ? Members.Select(m => m.CurrentPosition).Center() : _center;
        /// <summary>
        /// With a flight duration of 20, the destination is reported for counter values up to 20
        /// after a death and null from 21 on.
        /// </summary>
        public Position? FlightDestination => _flightDestination != null && _ticksSinceLastDied <= _balancing.FlightModeDurationInTicks ? _flightDestination : null;

        /// <summary>
        /// The death counter advances on every tick, while the spawn counter freezes once the herd
        /// is at capacity. An empty herd waits ExtinctGrowthInTicks times RespawnTimeMultiplier,
        /// for example 100 × 1.5 = 150 ticks.
        /// </summary>
        public void Tick(Tick tick)
        {
            _ticksSinceLastDied++;
            
            // Members must not exceed Capacity: above it this equality fails and
            // TicksUntilNextSpawn throws ArgumentException.
            if (Members.Count == _size.Capacity) return;

            _ticksSinceLastSpawn++;

            if (Members.Count == 0)
            {
                if (_ticksSinceLastSpawn >= _balancing.ExtinctGrowthInTicks * _modifiers.RespawnTimeMultiplier)
                {
                    SpawnAnimal(HerdCenter);
                }

                return;
            }

            if (_ticksSinceLastSpawn >= TicksUntilNextSpawn())
            {
                SpawnAnimal(HerdCenter);
            }
        }
         
        /// <summary>
        /// With min 10, max 100 and capacity 10, two members give 42 ticks from the calculator, and
        /// a multiplier of 1.2 rounds 50.4 to 50.
        /// </summary>
        private int TicksUntilNextSpawn()
        {
            return Mathf.RoundToInt(HerdGrowthCalculator.TicksUntilNextSpawn(Members.Count, _balancing.MinimumGrowthInTicks, _balancing.MaximumGrowthInTicks, _size.Capacity)
                                    * _modifiers.RespawnTimeMultiplier);
        }
        
        /// <summary>
        /// Resets the spawn counter whether or not anyone listens; Members changes only when the
        /// event handler adds the new animal.
        /// </summary>
        public void SpawnAnimal(Position position)
        {
            _ticksSinceLastSpawn = 0;
            
            OnAnimalShouldSpawnAt?.Invoke(position);
        }
        
        /// <summary>
        /// Resets the death counter so FlightDestination becomes active for the flight duration.
        /// </summary>
        public void SetFlightDestination(Position positionToFleeFrom)
        {
            _ticksSinceLastDied = 0;
            // Among the positions AtDistance yields at the radius around the fixed centre,
            // SelectMax keeps those with the greatest distance from the threat and TakeRandomOne
            // picks one.
            _flightDestination = _center.AtDistance(Radius).SelectMax(p => p.DistanceTo(positionToFleeFrom)).TakeRandomOne();
        }
        
        /// <summary>
        /// Saves the raw destination even after flight has expired; after loading, the getter
        /// applies the expiry again from the saved death counter.
        /// </summary>
        public HerdDto ToDto() => new(Id, _size.ToDto(), _center.ToDto(), _flightDestination?.ToDto(), _ticksSinceLastDied, _ticksSinceLastSpawn);

    }
}
