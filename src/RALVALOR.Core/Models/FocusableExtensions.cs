/*
 * Turns an IFocusable's parameterless focus event into a UniRx stream that emits the entity itself
 * on every focus.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class FocusableExtensions
    {
        public static IObservable<T> OnFocusedAsObservable<T>(this T entity) where T : IFocusable
        {
            return Observable.FromEvent<FocusedHandler, T>(h => () => { h(entity); }, h => entity.OnFocused += h,
                h => entity.OnFocused -= h);
        }
    }
}
