/*
 * Turns a tutorial step condition's OnChanged event into an observable of the condition itself.
 * The observable emits the condition once on subscription and again on each change.
 */
using JetBrains.Annotations;
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials.Conditions {
	[PublicAPI]
	public static class TutorialStepConditionExtensions {

		public static IObservable<ITutorialStepCondition> OnChangedAsObservable(this ITutorialStepCondition condition) {
			return Observable.FromEvent<TutorialStepConditionChangedHandler, ITutorialStepCondition>(
					h => () => { h(condition); },
					h => condition.OnChanged += h,
					h => condition.OnChanged -= h)
				.StartWith(condition);
		}
	}
}
