/*
 * Exposes the water service's cluster-changed and level-changed events as UniRx streams. Neither
 * replays a starting value, so subscribers see only events raised after they subscribe.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Water
{
    public static class WaterServiceExtensions
    {
        public static IObservable<Unit> OnWaterClusterChangedAsObservable(this IWaterService waterService)
        {
            return Observable.FromEvent<WaterClusterChangedHandler, Unit>(
                h => () => { h(Unit.Default); }, h => waterService.OnWaterClusterChanged += h,
                h => waterService.OnWaterClusterChanged -= h);
        }

        public static IObservable<WaterChangeMode> OnWaterLevelChangedAsObservable(this IWaterService waterService)
        {
            // Each level change passes its WaterChangeMode through unchanged, such as Raise or
            // Lower.
            return Observable.FromEvent<WaterLevelChangedHandler, WaterChangeMode>(
                h => mode => { h(mode); }, h => waterService.OnWaterLevelChanged += h,
                h => waterService.OnWaterLevelChanged -= h);
        }
    }
}
