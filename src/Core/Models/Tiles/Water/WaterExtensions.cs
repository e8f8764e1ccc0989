/*
 * Turns an IWater's level-change event into an observable that first emits the current level
 * paired with itself.
 */
using System;
using RALVALOR.Core.Models.Water;
using UniRx;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public static class WaterExtensions
    {
        public static IObservable<Tuple<WaterLevel, WaterLevel>> OnWaterLevelChangedAsObservable(this IWater water)
        {
            return Observable
                .FromEvent<WaterLevelChangedHandler, Tuple<WaterLevel, WaterLevel>>
                (
                    h => change => h(change),
                    h => water.OnWaterLevelChanged += h,
                    h => water.OnWaterLevelChanged -= h
                )
                .StartWith(new Tuple<WaterLevel, WaterLevel>(water.WaterLevel, water.WaterLevel));
        }
    }
}
