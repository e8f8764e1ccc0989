/*
 * Wraps the monument service's parameterless created event as a UniRx stream of Unit values. The
 * handler is attached when a subscriber subscribes and detached when that subscription is
 * disposed.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Monument
{
	public static class MonumentServiceExtensions
	{
		public static IObservable<Unit> OnMonumentCreatedAsObservable(this IMonumentService monumentService)
			=> Observable.FromEvent<MonumentCreatedHandler, Unit>(
				handler => () => handler(Unit.Default),
				h => monumentService.OnMonumentCreated += h,
				h => monumentService.OnMonumentCreated -= h
			);
	}
}
