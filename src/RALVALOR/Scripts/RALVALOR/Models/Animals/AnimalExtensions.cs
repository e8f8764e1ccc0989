/*
 * Turns an animal's depleted and died events into UniRx observables that emit the animal itself,
 * so the animal service can react to each animal through one stream.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Animals
{
    public static class AnimalExtensions
    {
        public static IObservable<T> OnDepletedAsObservable<T>(this T animal) where T : IAnimal
        {
            // First() completes the stream after the first event and detaches the handler, so any
            // later raise of the same event is ignored.
            return Observable.FromEvent<DepletedHandler, T>(h => () => h(animal), h => animal.OnDepleted += h, h =>  animal.OnDepleted -= h).First();
        }
        
        public static IObservable<T> OnDiedAsObservable<T>(this T animal) where T : IAnimal
        {
            return Observable.FromEvent<DiedHandler, T>(h => () => h(animal), h => animal.OnDied += h, h =>  animal.OnDied -= h).First();
        }
    }
}
