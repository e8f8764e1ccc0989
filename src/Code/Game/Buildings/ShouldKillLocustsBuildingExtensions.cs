/*
 * Streams the building's hive-killing flag. It first emits the value read when this method is
 * called, then every value the change event raises, so subscribers get a flag immediately.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class ShouldKillLocustHivesBuildingExtensions
{
    public static IObservable<bool> OnShouldKillLocustHivesChangedAsObservable(this IShouldKillLocustHivesBuilding building)
    {
        return Observable
            .FromEvent<ShouldKillLocustHivesChangedHandler, bool>(
                h => (value) => h(value),
                h => building.OnShouldKillLocustHivesChanged += h, 
                h => building.OnShouldKillLocustHivesChanged -= h)
            .StartWith(building.ShouldKillLocustHives);
    }
}
}
