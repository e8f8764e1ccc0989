/*
 * Adapts the gateway's status, finished and cooldown events into UniRx observables. Only the
 * status stream carries a value. The finished and cooldown events carry none and become
 * Unit.Default, so observers must query the gateway for details. No stream replays a current
 * value, so subscribers see only events raised after subscribing.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class ShepherdsGatewayExtensions
{
    public static IObservable<ShepherdsGatewayStatus> OnStatusChangedAsObservable(this IShepherdsGateway shepherdsGateway)
    {
        return Observable.FromEvent<ShepherdsGatewayStatusChangedHandler, ShepherdsGatewayStatus>(
            h => (status) => h(status),
            h => shepherdsGateway.OnStatusChanged += h,
            h => shepherdsGateway.OnStatusChanged -= h);
    }

    public static IObservable<Unit> OnFinishedAsObservable(this IShepherdsGateway shepherdsGateway)
    {
        return Observable.FromEvent<ShepherdsGatewayFinishedHandler, Unit>(
            h => () => h(Unit.Default),
            h => shepherdsGateway.OnFinished += h,
            h => shepherdsGateway.OnFinished -= h);
    }
    
    public static IObservable<Unit> OnCooldownChangedAsObservable(this IShepherdsGateway shepherdsGateway)
    {
        return Observable.FromEvent<ShepherdsGatewayCooldownChangedHandler, Unit>(
            h => () => h(Unit.Default),
            h => shepherdsGateway.OnCooldownChanged += h,
            h => shepherdsGateway.OnCooldownChanged -= h);
    }
}
}
