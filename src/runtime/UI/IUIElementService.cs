/*
 * Shows, hides and toggles UI elements by id, tracks the last one opened and whether any is shown,
 * and keeps a per-element can-be-toggled flag. Events report each show along with a times-shown
 * count, each hide, visibility changes and changes to that flag.
 */
namespace RALVALOR.Core.UI
{
    public interface IUIElementService
    {
        public event UIElementShownHandler OnUIElementShown;
        public event UIElementHiddenHandler OnUIElementHidden;
        public event UIElementStateChangedHandler OnUIElementStateChanged;
        public event UIElementCanBeToggledChangedHandler OnUIElementCanBeToggledChanged;
        
        public bool AnyUiElementShown { get; }
        public UIElementId LastOpenedUiElement { get; }

        void ToggleUiElement(UIElementId uiElementId);
        void ShowUiElement(UIElementId uiElementId);
        void HideUiElement(UIElementId uiElementId);
        bool TryHideLastUiElement();
        bool IsVisible(UIElementId uiElementId);
        void SetCanBeToggled(UIElementId uiElementId, bool value);
        bool CanBeToggled(UIElementId uiElementId);
    }
}
