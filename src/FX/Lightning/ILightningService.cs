/*
 * Turns the lightning service's strike event into a UniRx observable of positions. The handler is
 * attached when a subscription starts and detached when it is disposed.
 */
using System;
using UniRx;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Models.FX {

    public static class LightningServiceExtensions {
        /// <summary>
        /// The conversion lambda adapts the observer callback to the handler delegate, which takes
        /// one Position.
        /// </summary>
        public static IObservable<Position> OnLightningChangedAsObservable(this ILightningService service) =>
            Observable
                .FromEvent<LightningChangedHandler, Position>(
                    h => position => h(position),
                    h => service.OnLightningStruck += h,
                    h => service.OnLightningStruck -= h);
    }

}
