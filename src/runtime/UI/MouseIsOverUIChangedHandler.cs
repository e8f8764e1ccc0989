/*
 * Callback passing the new value of whether the mouse is over UI.
 */
namespace RALVALOR.Core.UI
{
    public delegate void MouseIsOverUIChangedHandler(bool value);
}
