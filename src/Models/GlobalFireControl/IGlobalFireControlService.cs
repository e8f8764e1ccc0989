/*
 * A global on/off switch with a Unity KeyCode hotkey. Toggle changes it, CanBeToggled tells
 * whether it may be changed, and OnChanged carries no arguments.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.GlobalFireControl
{
    public delegate void GlobalFireControlChangedHandler();

    public enum GlobalFireControlStatus
    {
        On, Off
    }
    
    public interface IGlobalFireControlService
    {
        event GlobalFireControlChangedHandler OnChanged;
        GlobalFireControlStatus Status { get; }
        bool CanBeToggled { get; }
        void Toggle();
        KeyCode Hotkey { get; }
    }
}
