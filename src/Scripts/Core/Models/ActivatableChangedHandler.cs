/*
 * The parameterless handler type for IActivatable's two change events.
 */
namespace RALVALOR.Core.Models
{
    public delegate void ActivatableChangedHandler();
}
