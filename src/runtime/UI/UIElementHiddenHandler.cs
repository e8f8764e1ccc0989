/*
 * Callback for a UI element being hidden.
 */
namespace RALVALOR.Core.UI
{
    public delegate void UIElementHiddenHandler(UIElementId uiElementId);

}
