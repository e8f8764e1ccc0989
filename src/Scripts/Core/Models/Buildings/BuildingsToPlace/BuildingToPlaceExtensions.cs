/*
 * Turns a model's OnChanged event into an observable that first emits the model itself, so
 * subscribers get its current state immediately, before any change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public static class BuildingToPlaceExtensions
    {
        public static IObservable<IBuildingToPlace> OnChangedAsObservable(this IBuildingToPlace buildingToPlace)
        {
            return Observable.FromEvent<ChangedHandler, IBuildingToPlace>(
                    h => entity => h(entity),
                    h => buildingToPlace.OnChanged += h,
                    h => buildingToPlace.OnChanged -= h)
                .StartWith(buildingToPlace);
        }
    }
}
