/*
 * Merges the five trait change streams into one observable of whichever trait changed.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UniRx;

    public static class BasicTraitsExtensions
    {
        public static IObservable<IBasicTrait> OnAnyChangedAsObservable(this IBasicTraits basicTraits)
        {
            // Every stream except the first skips its initial StartWith emission. A subscriber
            // therefore gets exactly one immediate emission, the Agreeableness trait, and then one
            // emission per actual change of any trait.
            return Observable
                .Merge(
                    basicTraits.Agreeableness.OnChangedAsObservable(),
                    basicTraits.OpennessToExperience.OnChangedAsObservable().Skip(1),
                    basicTraits.Conscientiousness.OnChangedAsObservable().Skip(1),
                    basicTraits.Extraversion.OnChangedAsObservable().Skip(1),
                    basicTraits.Neuroticism.OnChangedAsObservable().Skip(1)
                );
        }
    }
}
