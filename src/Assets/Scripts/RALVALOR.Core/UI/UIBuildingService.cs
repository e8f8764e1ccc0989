/*
 * Turns the mouse-over-UI event into a bool stream that starts with MouseIsOverUI. That first
 * value is read when the extension method is called, not when a subscriber attaches.
 */
using System;
using UniRx;

namespace RALVALOR.Core.UI
{
    /// <summary>
    /// Extension methods for <see cref="IUIService"/>.
    /// </summary>
    public static class UIButtonServiceExtensions
    {
        public static IObservable<bool> OnMouseIsOverUIChangedAsObservable(this IUIService service)
        {
            return Observable.FromEvent<MouseIsOverUIChangedHandler, bool>(
                h => new MouseIsOverUIChangedHandler(b => h(b)),
                h => service.OnMouseIsOverUIChanged += h,
                h => service.OnMouseIsOverUIChanged -= h
            ).StartWith(service.MouseIsOverUI);
        }
    }
}
