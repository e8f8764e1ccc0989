/*
 * The parameterless handler type for IFocusable's focus event.
 */
namespace RALVALOR.Core.Models
{
    public delegate void FocusedHandler();
}
