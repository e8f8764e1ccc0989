/*
 * Turns spiritual upgrade service notifications into Rx streams. One wraps the service's
 * can-be-unlocked event, and the other merges the disabled streams of the trees for the types
 * returned by Enums.GetValues into a single stream of tree types.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public static class SpiritualUpgradesServiceExtensions
    {
        public static IObservable<SpiritualUpgradeTreeType> OnUpgradeCanBeUnlockedAsObservable(this ISpiritualUpgradesService service)
        {
            // Subscribing attaches a handler that forwards each tree type to the observer, and
            // disposing the subscription detaches it again.
            return Observable.FromEvent<SpiritualUpgradeTreeCanBeUnlockedHandler, SpiritualUpgradeTreeType>(
                h => type => h(type),
                h => service.OnUpgradeCanBeUnlocked += h,
                h => service.OnUpgradeCanBeUnlocked -= h
            );
        }

        public static IObservable<SpiritualUpgradeTreeType> OnTreeDisabledAsObservable(this ISpiritualUpgradesService service)
        {
            return Enums.GetValues<SpiritualUpgradeTreeType>()
                .Select(service.GetTree)
                .Select(tree => tree.OnDisabledAsObservable())
                .Merge();
        }
    }
}
