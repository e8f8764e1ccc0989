/*
 * Turns an IValue's change event into an observable of its values. It emits the current Value on
 * subscription and then re-reads Value on each OnValueChanged.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UniRx;

    public static class ValueExtensions
    {
        public static IObservable<T> OnValueChangedAsObservable<T>(this IValue<T> value)
        {
            return Observable
                .FromEvent<ValueChangedHandler, T>(
                    h => () => h(value.Value),
                    h => value.OnValueChanged += h,
                    h => value.OnValueChanged -= h)
                .StartWith(value.Value);
        }
    }
}
