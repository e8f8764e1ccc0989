/*
 * Merges the change streams of every condition of a step into one stream. It emits the step itself
 * each time any condition changes, with no first value on subscribe.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.Tutorials.Conditions;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials
{
    public static class TutorialStepExtensions
    {
        public static IObservable<ITutorialStep> OnChangedAsObservable(this ITutorialStep step)
        {
            return step.Conditions
                .Select(condition => condition.OnChangedAsObservable())
                .Merge()
                .Select(_ => step);
        }
    }
}
