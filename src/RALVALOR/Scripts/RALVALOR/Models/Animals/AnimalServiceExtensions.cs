/*
 * Exposes the animal service's spawn event and the moves of all its animals as observables,
 * pairing each movement with the animal that made it.
 */
using System;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Animals
{
    public static class AnimalServiceExtensions
    {
        public static IObservable<IAnimal> OnAnimalSpawnedAsObservable(this IAnimalService animalService)
        {
            // Unlike the per-animal streams, this one has no First and keeps emitting on every
            // spawn until unsubscribed.
            return Observable.FromEvent<AnimalSpawnedHandler, IAnimal>(h => a => h(a),
                h => animalService.OnAnimalSpawned += h, h =>  animalService.OnAnimalSpawned -= h);
        }
        
        public static IObservable<Tuple<IAnimal, Movement>> OnAnimalMovedObservable(this IAnimalService animalService)
        {
            return animalService.Animals.Observe(animal => animal.OnMovedAsObservable().Select(movement => Tuple.Create(animal, movement)));
        }
    }
}
