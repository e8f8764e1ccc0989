/*
 * Exposes OnCohesionChanged as a UniRx stream. It first emits the Cohesion value read when this
 * method is called, not when the stream is subscribed, and then every value the event passes.
 */
using System;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Observable = UniRx.Observable;

namespace  RALVALOR.Core.Models.Cohesion
{
	public static class CohesionServiceExtensions
	{
		public static IObservable<float> OnCohesionChangedAsObservable(this ICohesionService cohesionService)
		{
			return Observable.FromEvent<CohesionChangedHandler, float>(
				h => cohesion => h(cohesion),
				h => cohesionService.OnCohesionChanged += h,
				h => cohesionService.OnCohesionChanged -= h
			).StartWith(cohesionService.Cohesion);
		}
	}
}
