/*
 * Wraps a trait's OnChanged event as an observable that emits the trait on each change. It also
 * emits the trait once immediately on subscription, through StartWith.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UniRx;

    public static class BasicTraitExtensions
    {
        public static IObservable<IBasicTrait> OnChangedAsObservable(this IBasicTrait basicTrait)
        {
            return Observable
                .FromEvent<BasicTraitChangedHandler, IBasicTrait>(
                    h => () => h(basicTrait),
                    h => basicTrait.OnChanged += h,
                    h => basicTrait.OnChanged -= h)
                .StartWith(basicTrait);
        }
    }
}
