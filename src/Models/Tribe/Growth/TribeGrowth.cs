/*
 * Turns a tribe growth's change event into an observable of that same growth object, emitting the
 * current instance first so subscribers get a value at once.
 */
using System;
using UnityEngine;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Time;
using UniRx;


namespace RALVALOR.Core.Models.Tribe.Growth
{
    public static class TribeGrowthExtensions
    {
        public static IObservable<ITribeGrowth> OnChangedAsObservable(this ITribeGrowth tribeGrowth)
        {
            // The event carries no arguments, so each raise is adapted to pass along the captured
            // instance.
            return Observable.FromEvent<TribeGrowthChangedHandler, ITribeGrowth>(
                h => () => h(tribeGrowth),
                h => tribeGrowth.OnChange += h, h => tribeGrowth.OnChange -= h).StartWith(tribeGrowth);
        }
    }
}
