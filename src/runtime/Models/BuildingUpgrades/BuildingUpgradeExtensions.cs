/*
 * Turns a building upgrade's change and unlock events into Rx streams that carry the upgrade
 * itself, and builds the record that saves it.
 */
using System;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using UniRx;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    public static class BuildingUpgradeExtensions
    {
        public static IObservable<IBuildingUpgrade> OnChangedAsObservable(this IBuildingUpgrade node) =>
            Observable
                .FromEvent<BuildingUpgradeChangedHandler, IBuildingUpgrade>(
                    h => () => { h(node); },
                    h => node.OnChanged += h,
                    h => node.OnChanged -= h)
                .StartWith(node);

        public static IObservable<IBuildingUpgrade> OnUnlockedAsObservable(this IBuildingUpgrade node) =>
            Observable
                .FromEvent<BuildingUpgradeUnlockedHandler, IBuildingUpgrade>(
                    h => () => h(node),
                    h => node.OnUnlocked += h,
                    h => node.OnUnlocked -= h);

        /// <summary>
        /// Only the definition type and unlock count are saved, so any other state on the node is
        /// lost.
        /// </summary>
        public static BuildingUpgradeDto ToDto(this IBuildingUpgrade node) =>
            new BuildingUpgradeDto(node.Definition.Type, node.TimesUnlocked);
    }
}
