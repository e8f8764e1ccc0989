/*
 * Adapts the two-argument status-changed event into a stream of status and mode tuples, creating a
 * new Tuple per event. The handler is attached on subscribe and detached on dispose.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.NightHorn
{
	public static class NightHornServiceExtensions
	{
		public static IObservable<Tuple<NightHornStatus, NightHornMode>> OnNightHornStatusChangedAsObservable(
			this INightHornService service
		)
			=> Observable.FromEvent<NightHornStatusChangedHandler, Tuple<NightHornStatus, NightHornMode>>(
				handler => (status, mode) => handler(Tuple.Create(status, mode)),
				h => service.OnNightHornStatusChanged += h,
				h => service.OnNightHornStatusChanged -= h
			);
	}
}
