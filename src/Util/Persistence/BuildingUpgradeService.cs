/*
 * Exposes the service's unlock event as an Rx stream that emits a Unit each time an upgrade is
 * unlocked.
 */
using System;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using UniRx;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public static class BuildingUpgradeServiceExtensions
    {
        public static IObservable<Unit> OnUpgradeChangedAsObservable(this IBuildingUpgradeService service) =>
            Observable.FromEvent<BuildingUpgradeUnlockedHandler>(
                h => () => { h(); },
                h => service.OnUpgradeUnlocked += h,
                h => service.OnUpgradeUnlocked -= h);
    }
}
