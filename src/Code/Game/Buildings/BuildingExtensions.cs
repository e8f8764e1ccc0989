/*
 * Wraps building events as UniRx observables, so callers subscribe and dispose instead of adding
 * and removing delegates by hand. The destroyed and placed streams pass the building itself to
 * each observer. The can-be-destroyed stream re-reads the flag whenever an explorer platform's
 * journey changes.
 */
using System;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Journeys;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class BuildingExtensions
{
    public static IObservable<IBuilding> OnDestroyedAsObservable(this IBuilding building)
    {
        return Observable.FromEvent<DestroyedHandler, IBuilding>(
            h => () => h(building),
            h => building.OnDestroyed += h,
            h => building.OnDestroyed -= h);
    }

    public static IObservable<IBuilding> OnPlacedAsObservable(this IBuilding building)
    {
        return Observable.FromEvent<PlacedHandler, IBuilding>(
            h => () => h(building),
            h => building.OnPlaced += h,
            h => building.OnPlaced -= h);
    }
    
    public static IObservable<bool> OnCanBeDestroyedChangedAsObservable(this IBuilding building)
    {
        // Other destroyable buildings emit their current flag once and complete, and any other
        // building emits false once.
        return building is ExplorerPlatform explorerPlatform
            ? explorerPlatform.Journey.OnChangedAsObservable().Select(_ => explorerPlatform.CanBeDestroyed)
            : building is IDestroyableBuilding destroyableBuilding
                ? Observable.Return(destroyableBuilding.CanBeDestroyed)
                : Observable.Return(false);
    }
}
}
