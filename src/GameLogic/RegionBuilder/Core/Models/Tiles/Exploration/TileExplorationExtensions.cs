/*
 * Wraps exploration events as UniRx observables: each subscription attaches a converting handler
 * to the event, and disposing the subscription detaches that handler.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tiles.Exploration {
    public static class TileExplorationExtensions {
        
        /// <summary>
        /// Each emission pairs the old status with the new one.
        /// </summary>
        public static IObservable<Tuple<TileExplorationStatus, TileExplorationStatus>> OnStatusChangedAsObservable(this ITileExploration tileExploration) {
            return Observable.FromEvent<TileExplorationStatusChangedHandler, Tuple<TileExplorationStatus, TileExplorationStatus>>(
                h => (from, to) => h(Tuple.Create(from, to)),
                h => tileExploration.OnStatusChanged += h,
                h => tileExploration.OnStatusChanged -= h);
        }
        
    }
    
    public static class TileExplorationServiceExtensions {

        /// <summary>
        /// Emits every ExplorationStatusChangedResult the service raises, whichever status the tile
        /// moved to, not only changes to Explored.
        /// </summary>
        public static IObservable<ExplorationStatusChangedResult> OnPositionExploredAsObservable(this ITileExplorationService service) {
            return Observable.FromEvent<ExplorationStatusChangedHandler, ExplorationStatusChangedResult>(
                h => r => h(r),
                h => service.OnExplorationStatusChanged += h,
                h => service.OnExplorationStatusChanged -= h);
        }
        
        /// <summary>
        /// The event carries no data, so each firing becomes Unit.Default.
        /// </summary>
        public static IObservable<Unit> OnExplorationReadyAsObservable(this ITileExplorationService service) {
            return Observable.FromEvent<ExplorationReadyHandler, Unit>(
                h => () => h(Unit.Default),
                h => service.OnExplorationReady += h,
                h => service.OnExplorationReady -= h);
        }
        
    }
}
