/*
 * Adapts the placement service's three events to UniRx observables: whether a placement is
 * ongoing, the current position, and a status signal. None of these streams replays a current
 * value, so subscribers see only changes raised after they subscribe.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class PlaceBuildingServiceExtensions
{
    public static IObservable<bool> OnPlacementOngoingChangedAsObservable(this IPlaceBuildingService service)
    {
        return Observable
            .FromEvent<PlacementOngoingChangedHandler, bool>(
                h => (placementOngoing) => h(placementOngoing),
                h => service.OnPlacementOngoingChanged += h, 
                h => service.OnPlacementOngoingChanged -= h);
    }

    public static IObservable<Position> OnPositionChangedAsObservable(this IPlaceBuildingService service)
    {
        return Observable
            .FromEvent<PositionChangedHandler, Position>(
                h => (position) => h(position),
                h => service.OnPositionChanged += h, 
                h => service.OnPositionChanged -= h);
    }

    public static IObservable<Unit> OnStatusChangedAsObservable(this IPlaceBuildingService service)
    {
        // The status event carries no data, so each firing becomes Unit.Default, and observers
        // must read the status from the service.
        return Observable
            .FromEvent<StatusChangedHandler, Unit>(
                h => () => h(Unit.Default),
                h => service.OnStatusChanged += h, 
                h => service.OnStatusChanged -= h);
    }
}
}
