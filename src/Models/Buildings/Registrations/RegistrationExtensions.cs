using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.Registrations
{
	public static class RegistrationExtensions
	{
		/// <summary>
		/// Turns OnChanged into an observable that emits the registration itself. StartWith adds an
		/// immediate first emission, so subscribers see the current state at once.
		/// </summary>
		public static IObservable<IRegistration<T>> OnChangedAsObservable<T>(this IRegistration<T> registration) where T : IIdentifiable
		{
			return Observable.FromEvent<RegistrationChangedHandler, IRegistration<T>>(
				h => () => h(registration),
				h => registration.OnChanged += h,
				h => registration.OnChanged -= h
			).StartWith(registration);
		}
	}
}
