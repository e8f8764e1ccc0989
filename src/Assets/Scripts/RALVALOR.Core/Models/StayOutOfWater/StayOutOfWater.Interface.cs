/*
 * Exposes the status-changed event as an observable, packing each status and mode pair into one
 * Tuple for subscribers such as StayOutOfPerkInitializer. The handler is attached on subscribe and
 * detached on dispose.
 */
using System;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.StayOutOfWater;

public static class StayOutOfWaterServiceExtensions
{
    public static IObservable<Tuple<StayOutOfWaterStatus, StayOutOfWaterMode>> OnStayOutOfWaterStatusChangedAsObservable(
        this IStayOutOfWaterService service)
    {
        return Observable.FromEvent<StayOutOfWaterStatusChangedHandler, Tuple<StayOutOfWaterStatus, StayOutOfWaterMode>>(
            handler => (status, mode) => handler(Tuple.Create(status, mode)),
            h => service.OnStayOutOfWaterStatusChanged += h,
            h => service.OnStayOutOfWaterStatusChanged -= h);
    }
}
