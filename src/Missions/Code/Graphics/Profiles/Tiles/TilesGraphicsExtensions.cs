/*
 * Exposes tile changes as an observable that starts with the current snapshot, then passes each
 * event that differs from the previous event.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Graphics.Profiles.Tiles
{
    public static class TilesGraphicsExtensions
    {
        public static IObservable<TilesGraphicsChange> OnTileColorChangedAsObservable(this TilesGraphics tilesGraphics)
        {
            IObservable<TilesGraphicsChange> fromEvent = Observable.FromEvent<TileColorChangedHandler, TilesGraphicsChange>(
                h => change => h(change),
                h => tilesGraphics.OnTileColorChanged += h,
                h => tilesGraphics.OnTileColorChanged -= h
            );
            // Default struct equality compares all four fields, so a snapshot that repeats the
            // last one is dropped.
            return fromEvent.DistinctUntilChanged().StartWith(tilesGraphics.TilesGraphicsChange);
        }
    }
}
