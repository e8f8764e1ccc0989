/*
 * Builds service-wide observables over buildings for placement, destruction, focus, ritual
 * conclusion and building counts. Placement, focus and ritual streams are built through the
 * service's Observe helper from per-building streams, while destruction comes straight from the
 * service's own event. The count streams merge placement and destruction and recount on each
 * signal, so they emit the current total rather than a delta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Rituals;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
public static class BuildingServiceExtensions
{
    public static IObservable<IBuilding> OnBuildingPlacedAsObservable(this IBuildingService buildingService)
    {
        return buildingService.Observe(b => b.OnPlacedAsObservable());
    }

    public static IObservable<IBuilding> OnBuildingDestroyedAsObservable(this IBuildingService buildingService)
    {
        return Observable.FromEvent<BuildingDestroyedHandler, IBuilding>(
            h => (m) => h(m),
            h => buildingService.OnBuildingDestroyed += h,
            h => buildingService.OnBuildingDestroyed -= h
        );
    }
    
    public static IObservable<IBuilding> OnBuildingFocusedAsObservable(this IBuildingService service)
    {
        return service.Observe(building => building.OnFocusedAsObservable());
    }
    
    public static IObservable<int> OnBuildingCountChanged(this IBuildingService service)
    {
        // This overload has no starting value, so nothing is emitted until the first placement or
        // destruction.
        return service.OnBuildingPlacedAsObservable()
            .Merge(service.OnBuildingDestroyedAsObservable())
            .Select(_ => service.Count);
    }
    
    public static IObservable<int> OnBuildingCountChanged(this IBuildingService service, BuildingType buildingType)
    {
        // Events for other building types are filtered out, and each remaining event triggers a
        // scan of every building to recount. The stream starts with the count taken when this
        // method is called, not when it is subscribed.
        return service.OnBuildingPlacedAsObservable()
            .Merge(service.OnBuildingDestroyedAsObservable())
            .Where(building => building.Type == buildingType)
            .Select(_ => service.GetBuildingsOfType<IBuilding>().Count(building => building.Type == buildingType))
            .StartWith(service.GetBuildingsOfType<IBuilding>().Count(building => building.Type == buildingType));
    }
    
    public static IObservable<ISet<Agents.Agent>> OnRitualConcludedAsObservable(this IBuildingService service)
    {
        // Non-ritual buildings contribute an empty stream, so only ritual buildings feed concluded
        // agent sets into the result.
        return service.Observe<ISet<Agents.Agent>>(building => building is IRitualBuilding ritualBuilding
            ? (IObservable<ISet<Agents.Agent>>)ritualBuilding.Ritual.OnRitualConcludedAsObservable()
            : Observable.Empty<ISet<Agents.Agent>>());
    }
}
}
