/*
 * Turns the shadow fog change event into a UniRx observable of position sets. A handler is
 * attached on subscription and detached when the subscription is disposed.
 */
using System;
using System.Collections.Generic;
using UniRx;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.FX {

    public static class ShadowFogServiceExtensions {
        public static IObservable<ISet<Position>> OnShadowFogChangedAsObservable(this IShadowFogService service) =>
            Observable
                .FromEvent<ShadowFogChangedHandler, ISet<Position>>(
                    h => positions => h(positions),
                    h => service.OnShadowFogChanged += h,
                    h => service.OnShadowFogChanged -= h);
    }

}
