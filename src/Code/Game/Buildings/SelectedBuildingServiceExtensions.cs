/*
 * Turns the selection event into a stream of pairs holding its two building arguments. If a
 * building is selected when this method is called, the stream first emits a pair with null first
 * and that building second.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class SelectedBuildingServiceExtensions
{
    public static IObservable<Tuple<IBuilding, IBuilding>> OnBuildingSelectedAsObservable(this ISelectedBuildingService service)
    {
        var observable = Observable
            .FromEvent<BuildingSelectedHandler, Tuple<IBuilding, IBuilding>>(
                h => (p,b) => h(Tuple.Create(p,b)),
                h => service.OnBuildingSelectedChanged += h, 
                h => service.OnBuildingSelectedChanged -= h);
        if(service.SelectedBuilding.IsPresent)
            observable = observable.StartWith(Tuple.Create(default(IBuilding), service.SelectedBuilding.Value));
        return observable;
    }
}
}
