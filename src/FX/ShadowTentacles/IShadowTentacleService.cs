/*
 * Turns the shadow tentacle change event into a UniRx observable of position sets. A handler is
 * attached when a subscription starts and detached when it is disposed.
 */
using System;
using System.Collections.Generic;
using UniRx;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.FX {

    public static class ShadowTentacleServiceExtensions {
        public static IObservable<ISet<Position>> OnShadowTentacleChangedAsObservable(this IShadowTentacleService service) =>
            Observable
                .FromEvent<ShadowTentacleChangedHandler, ISet<Position>>(
                    h => positions => h(positions),
                    h => service.OnShadowTentacleChanged += h,
                    h => service.OnShadowTentacleChanged -= h);
    }

}
