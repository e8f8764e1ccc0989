/*
 * Callback for a UI element being shown, with how many times it has been shown.
 */
namespace RALVALOR.Core.UI
{
    public delegate void UIElementShownHandler(UIElementId uiElementId, int timesShown);
}
