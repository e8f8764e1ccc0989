/*
 * Callback for a change in a UI element's visibility.
 */
namespace RALVALOR.Core.UI
{
    public delegate void UIElementStateChangedHandler(UIElementId uiElementId, bool visible);
}
