/*
 * Turns a status holder's change event into an observable that first emits the status read when
 * this method is called. A subscriber therefore gets a value at once, which may be null, before
 * any change arrives.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class CanShowIfBuildingCanBePlacedExtensions
{
    public static IObservable<BuildingCanBePlacedStatus> OnStatusChangedAsObservable(this ICanShowIfBuildingCanBePlaced canShowIfBuildingCanBePlaced)
    {
        return Observable
            .FromEvent<BuildingCanBePlacedStatusChangedHandler, BuildingCanBePlacedStatus>(
                h => (m) => h(m),
                h => canShowIfBuildingCanBePlaced.OnStatusChanged += h, 
                h => canShowIfBuildingCanBePlaced.OnStatusChanged -= h)
            .StartWith(canShowIfBuildingCanBePlaced.Status);
    }
}
}
