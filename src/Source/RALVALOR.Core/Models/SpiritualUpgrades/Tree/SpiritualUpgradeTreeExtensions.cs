/*
 * Converts a tree to its save DTO and exposes the tree's events as UniRx observables. ToDto stores
 * chosen upgrades and any pending options as upgrade types, not upgrade objects.
 * OnChangedAsObservable also emits the tree at once on subscribe, while the other three emit only
 * on later events. Through FromEvent, each observable attaches its handler on subscribe and
 * detaches it on dispose.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree
{
    public static class SpiritualUpgradeTreeExtensions
    {
        public static SpiritualUpgradeTreeDto ToDto(this ISpiritualUpgradeTree upgradeTree)
        {
            return new SpiritualUpgradeTreeDto(
                upgradeTree.TreeType,
                upgradeTree.SpiritualPointsCurrent,
                upgradeTree.ChosenUpgrades.Select(upgrade => upgrade.Definition.Type).ToList(),
                upgradeTree.DismissedUpgrades,
                upgradeTree.Options.IsPresent ? upgradeTree.Options.Value.Item1.Definition.Type : (SpiritualUpgradeType?)null,
                upgradeTree.Options.IsPresent ? upgradeTree.Options.Value.Item2.Definition.Type : (SpiritualUpgradeType?)null,
                upgradeTree.FreeUpgrades,
                upgradeTree.Enabled
            );
        }

        public static IObservable<ISpiritualUpgradeTree> OnChangedAsObservable(this ISpiritualUpgradeTree tree)
        {
            return Observable
                .FromEvent<SpiritualUpgradeTreeChangedHandler, ISpiritualUpgradeTree>(
                    h => () => h(tree),
                    h => tree.OnChanged += h,
                    h => tree.OnChanged -= h
                ).StartWith(tree);
        }

        public static IObservable<Unit> OnChooseNextUpgradeAsObservable(this ISpiritualUpgradeTree tree)
        {
            return Observable
                .FromEvent<SpiritualUpgradeTreeChooseNextUpgradeHandler, Unit>(
                    h => () => h(Unit.Default),
                    h => tree.OnChooseNextUpgrade += h,
                    h => tree.OnChooseNextUpgrade -= h
                );
        }

        public static IObservable<SpiritualUpgradeTreeType> OnDisabledAsObservable(this ISpiritualUpgradeTree tree)
        {
            return Observable.FromEvent<SpiritualUpgradeTreeDisabled, SpiritualUpgradeTreeType>(
                h => t => h(t),
                h => tree.OnDisabled += h,
                h => tree.OnDisabled -= h
            );
        }

        public static IObservable<SpiritualUpgradeType> OnSpiritualUpgradeChosenAsObservable(this ISpiritualUpgradeTree tree)
        {
            return Observable.FromEvent<SpiritualUpgradeChosenHandler, SpiritualUpgradeType>(
                h => t => h(t),
                h => tree.OnSpiritualUpgradeChosen += h,
                h => tree.OnSpiritualUpgradeChosen -= h
            );
        }
    }
}
