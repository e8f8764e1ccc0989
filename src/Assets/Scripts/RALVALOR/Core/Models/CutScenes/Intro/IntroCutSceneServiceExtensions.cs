/*
 * Wraps the parameterless OnIntroCutScenePlayed event as a UniRx observable that emits
 * Unit.Default on each play. Subscribing attaches the handler and disposing detaches it.
 */
using System;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Observable = UniRx.Observable;

namespace RALVALOR.Core.Models.CutScenes.Intro
{
	public static class IntroCutSceneServiceExtensions
	{
		public static IObservable<Unit> OnIntroCutScenePlayedAsObservable(this IIntroCutSceneService introCutSceneService)
		{
			return Observable.FromEvent<IntroCutScenePlayedHandler, Unit>(
				h => () => h(Unit.Default),
				h => introCutSceneService.OnIntroCutScenePlayed += h,
				h => introCutSceneService.OnIntroCutScenePlayed -= h
			);
		}
	}
}
