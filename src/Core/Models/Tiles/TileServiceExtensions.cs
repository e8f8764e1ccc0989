/*
 * Wraps the two ITileService events as UniRx observables, so callers can subscribe and dispose
 * instead of attaching handlers by hand. Each subscription adds a handler to the event, and
 * disposing the subscription removes that handler.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace RALVALOR.Core.Models.Tiles {
    public static class TileServiceExtensions {
        public static IObservable<Unit> OnAllTilesPlacedAsObservable(this ITileService tileService) {
            return Observable.FromEvent<AllTilesPlacedHandler, Unit>(
                h => () => {
                    h(Unit.Default);
                },
                h => tileService.OnAllTilesPlaced += h,
                h => tileService.OnAllTilesPlaced -= h
            );
        }

        public static IObservable<IEnumerable<Position>> OnTilesPunchedAsObservable(this ITileService tileService) {
            return Observable.FromEvent<TilesPunchedHandler, IEnumerable<Position>>(
                h => punchedPositions => {
                    h(punchedPositions);
                },
                h => tileService.OnTilesPunched += h,
                h => tileService.OnTilesPunched -= h
            );
        }
    }
}
