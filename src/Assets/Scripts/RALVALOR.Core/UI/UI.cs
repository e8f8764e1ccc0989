/*
 * Declares the contracts shared by the UI code: the map mode service with its enable and disable
 * events, the MapMode values, the UI element service with its shown, hidden, state and
 * can-be-toggled events, and the service that tracks whether the mouse is over the UI. The
 * extension classes wrap each of these event delegates as a UniRx stream. The selection
 * initializers use IUIElementService to show and hide windows.
 */
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.UI.Interaction;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.UI
{
    public delegate void MapModeEnabledHandler(MapMode mapMode);

    public delegate void MapModeDisabledHandler(MapMode mapMode);

    /// <summary>
    /// General map mode swap-able UI Service.
    /// </summary>
    public interface IMapModeService
    {
        //Event
        event MapModeEnabledHandler OnMapModeEnabled;

        event MapModeDisabledHandler OnMapModeDisabled;

        //Methods
        bool IsEnabled(MapMode mapMode);

        void ToggleMapMode(MapMode mapMode);

        void EnableMapMode(MapMode mapMode);

        void DisableMapMode(MapMode mapMode);
    }

    /// <summary>
    /// Adding a member needs matching cases in EnabledAtStart and ToKeyCode, which throw for
    /// unknown values. MapModeService also builds its state from every member.
    /// </summary>
    public enum MapMode
    {
        Lighting,
        Interactions,
        Behaviour
    }

    /// <summary>
    /// OnUIElementShownAsObservable passes on only the element id and drops orgLevelIndex.
    /// </summary>
    public delegate void UIElementShownHandler(UIElementId uiElementId, int orgLevelIndex);

    public delegate void UIElementHiddenHandler(UIElementId uiElementId);

    public delegate void UIElementStateChangedHandler(UIElementId uiElementId, bool visible);

    public delegate void UIElementCanBeToggledChangedHandler(UIElementId uiElementId, bool canBeToggled);

    public interface IUIElementService
    {
        //Events
        event UIElementShownHandler OnUIElementShown;

        event UIElementHiddenHandler OnUIElementHidden;

        event UIElementStateChangedHandler OnUIElementStateChanged;

        event UIElementCanBeToggledChangedHandler OnUIElementCanBeToggledChanged;

        //Methods
        bool IsVisible(UIElementId id);

        bool CanBeToggled(UIElementId uiElementId);

        void ShowUiElement(UIElementId uiElementId);

        void HideUiElement(UIElementId uiElementId);

        void SetCanBeToggled(UIElementId uiElementId, bool canBeToggled);
    }

    public delegate void MouseIsOverUIChangedHandler(bool mouseIsOverUI);

    /// <summary>
    /// General UI service
    /// </summary>
    public interface IUIService
    {
        //Event
        event MouseIsOverUIChangedHandler OnMouseIsOverUIChanged;

        //Properties
        bool MouseIsOverUI { get; }

        //Methods
        void SetMouseIsOverUI(bool mouseOverBuilding);
    }
}
