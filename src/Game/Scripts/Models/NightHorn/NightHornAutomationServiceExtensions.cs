/*
 * Turns the automation service's change event into a Unit stream that emits once immediately on
 * subscribe. Subscribers can therefore read the current settings without waiting for a change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.NightHorn
{
	public static class NightHornAutomationServiceExtensions
	{
		public static IObservable<Unit> OnChangedAsObservable(this INightHornAutomationService service)
			=> Observable.FromEvent<NightHornAutomationChangedHandler, Unit>(
					handler => () => handler(Unit.Default),
					h => service.OnChanged += h,
					h => service.OnChanged -= h
				)
				.StartWith(Unit.Default);
	}
}
