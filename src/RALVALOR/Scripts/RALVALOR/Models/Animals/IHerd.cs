/*
 * Defines a tickable herd that requests spawns through OnAnimalShouldSpawnAt rather than creating
 * animals itself, and a typed variant that exposes its members. The extension turns that request
 * event into an observable of positions, which AnimalService subscribes to for every herd.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Animals
{
    public delegate void AnimalShouldSpawnAtHandler(Position position);

    public interface IHerd : ITickable
    {
        int Id { get; }
        
        event AnimalShouldSpawnAtHandler? OnAnimalShouldSpawnAt;
        
        Position HerdCenter { get; }
        
        Position? FlightDestination { get; }
        
        bool IsWithingRadius(Position position);
        
        void SpawnAnimal(Position position);
        
        /// <summary>
        /// Takes the position to flee from, not the destination; the herd picks a destination away
        /// from it.
        /// </summary>
        void SetFlightDestination(Position positionToFleeFrom);

        HerdDto ToDto();
    }

    public interface IHerd<T> : IHerd where T : IAnimal
    {
        IList<T> Members { get; }
    }

    public static class HerdExtensions
    {
        public static IObservable<Position> OnAnimalShouldSpawnAsObservable(this IHerd herd)
        {
            return Observable.FromEvent<AnimalShouldSpawnAtHandler, Position>(h => m => h(m),
                h => herd.OnAnimalShouldSpawnAt += h, h  => herd.OnAnimalShouldSpawnAt -= h);
        }
    }
}
