/*
 * A settable, toggleable on/off state plus a settable flag for whether it can be activated, each
 * with its own change event.
 */
namespace RALVALOR.Core.Models
{
    public interface IActivatable
    {
        event ActivatableChangedHandler OnChanged;
        event ActivatableChangedHandler OnCanBeChangedChanged;
        bool Active { get; set; }
        
        void Toggle();
        
        bool CanBeActivated { get; set; }
    }
}
