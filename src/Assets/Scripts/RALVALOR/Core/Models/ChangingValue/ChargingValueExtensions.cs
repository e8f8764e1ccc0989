/*
 * Turns the parameterless maximum-reached and minimum-reached events of an IChargingValue into
 * UniRx observables. Each emission is the same charging value instance the method was called on.
 * Subscribing adds the adapted handler to the event, and disposing the subscription removes it
 * again.
 */
using System;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Observable = UniRx.Observable;

namespace RALVALOR.Core.Models.ChangingValue
{
	public static class ChargingValueExtensions
	{
		public static IObservable<IChargingValue> OnMaximumReachedAsObservable(this IChargingValue chargingValue)
		{
			return Observable.FromEvent<ChargingValueMaximumReachedHandler, IChargingValue>(
				                 h => () => h(chargingValue),
				                 h => chargingValue.OnMaximumReached += h,
				                 h => chargingValue.OnMaximumReached -= h
			                 );
		}

		public static IObservable<IChargingValue> OnMinimumReachedAsObservable(this IChargingValue chargingValue)
		{
			return Observable.FromEvent<ChargingValueMinimumReachedHandler, IChargingValue>(
				                 h => () => h(chargingValue),
				                 h => chargingValue.OnMinimumReached += h,
				                 h => chargingValue.OnMinimumReached -= h
			                 );
		}
	}
}
