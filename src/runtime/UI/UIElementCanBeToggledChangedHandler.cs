/*
 * Callback for a change to whether a UI element can be toggled.
 */
namespace RALVALOR.Core.UI
{
    public delegate void UIElementCanBeToggledChangedHandler(UIElementId uiElementId, bool visible);
}
