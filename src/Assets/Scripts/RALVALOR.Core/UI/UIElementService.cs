/*
 * Adapts the events of IUIElementService into UniRx streams. The shown and hidden streams give the
 * element id for every element. The state and can-be-toggled streams are filtered to one element
 * and reduced to their bool. FromEvent adds each handler when a subscriber attaches and removes it
 * when the subscription is disposed.
 */
using System;
using UniRx;

namespace RALVALOR.Core.UI
{
    /// <summary>
    /// Extension methods for <see cref="IUIElementService"/>.
    /// </summary>
    public static class UIElementServiceExtensions
    {
        public static IObservable<UIElementId> OnUIElementShownAsObservable(this IUIElementService service)
        {
            return Observable.FromEvent<UIElementShownHandler, UIElementId>(
                h => new UIElementShownHandler((element, _) => h(element)),
                h => service.OnUIElementShown += h,
                h => service.OnUIElementShown -= h
            );
        }

        public static IObservable<UIElementId> OnUIElementHiddenAsObservable(this IUIElementService service)
        {
            return Observable.FromEvent<UIElementHiddenHandler, UIElementId>(
                h => new UIElementHiddenHandler(element => h(element)),
                h => service.OnUIElementHidden += h,
                h => service.OnUIElementHidden -= h
            );
        }

        public static IObservable<bool> OnUIElementStateChangedAsObservable(this IUIElementService service, UIElementId uiElementId)
        {
            // Each raw event is packed into a tuple so it can be filtered by id. For example, a
            // (JourneyWindow, true) event reaches a subscriber for JourneyWindow as true and is
            // dropped for subscribers to other elements. The first value comes from IsVisible at
            // the time this method is called.
            return Observable.FromEvent<UIElementStateChangedHandler, (UIElementId id, bool visible)>(
                h => new UIElementStateChangedHandler((id, visible) => h((id, visible))),
                h => service.OnUIElementStateChanged += h,
                h => service.OnUIElementStateChanged -= h
            )
            .Where(tuple => tuple.id == uiElementId)
            .Select(tuple => tuple.visible)
            .StartWith(service.IsVisible(uiElementId));
        }

        /// <summary>
        /// Works like the visibility stream, but its first value comes from CanBeToggled.
        /// </summary>
        public static IObservable<bool> OnUIElementCanBeToggledChangedAsObservable(this IUIElementService service, UIElementId uiElementId)
        {
            return Observable.FromEvent<UIElementCanBeToggledChangedHandler, (UIElementId id, bool canBeToggled)>(
                h => new UIElementCanBeToggledChangedHandler((id, visible) => h((id, visible))),
                h => service.OnUIElementCanBeToggledChanged += h,
                h => service.OnUIElementCanBeToggledChanged -= h
            )
            .Where(tuple => tuple.id == uiElementId)
            .Select(tuple => tuple.canBeToggled)
            .StartWith(service.CanBeToggled(uiElementId));
        }
    }
}
