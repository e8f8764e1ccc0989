/*
 * Declares the contract for moving focus forward and backward through quadrants. It has a flag and
 * an event that report whether focusing is possible, and a Unity key code for each direction.
 */
namespace RALVALOR.Core.Models.Quadrants.Focusing
{
    public delegate void FocusingPossibleChangedHandler(bool focusingPossible);
    
    public interface IQuadrantFocusService
    {
        event FocusingPossibleChangedHandler OnFocusingPossibleChanged;
        
        bool FocusingPossible { get; }
        void FocusNext();
        void FocusPrevious();
        
        UnityEngine.KeyCode FocusNextHotKey { get; }
        UnityEngine.KeyCode FocusPreviousHotKey { get; }
    }
}
