/*
 * Wraps the starting-choice service's two parameterless events as UniRx observables of Unit. Each
 * FromEvent call turns an observer's handler into a delegate of the event's type, attaches it on
 * subscribe and detaches it on dispose. A subscriber therefore sees only the events raised while
 * its subscription is live.
 */
using System;
using RALVALOR.Core.Models.StartingChoices.Options;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;
using UniRx;

namespace RALVALOR.Core.Models.StartingChoices;

public static class WhaleEventServiceExtensions
{
    public static IObservable<Unit> OnStartingChoiceShownAsObservable(this IStartingChoiceService startingChoiceService)
    {
        return Observable.FromEvent<StartingChoiceShownHandler, Unit>(
            handler => () => handler(Unit.Default),
            h => startingChoiceService.OnStartingChoiceShown += h,
            h => startingChoiceService.OnStartingChoiceShown -= h);
    }

    public static IObservable<Unit> OnStartingChoiceOptionChosenAsObservable(
        this IStartingChoiceService startingChoiceService)
    {
        return Observable.FromEvent<StartingChoiceOptionChosenHandler, Unit>(
            handler => () => handler(Unit.Default),
            h => startingChoiceService.OnStartingChoiceOptionChosen += h,
            h => startingChoiceService.OnStartingChoiceOptionChosen -= h);
    }
}
