/*
 * Holds an on/off flag plus a gate that can block switching it back on. OnChanged is raised only
 * when Active actually flips, and OnCanBeChangedChanged only when the gate flips.
 */
using JetBrains.Annotations;

namespace RALVALOR.Core.Models
{
    public class Activatable : IActivatable
    {
        private bool _active = true;
        private bool _canBeActivated = true;
        
        public event ActivatableChangedHandler OnChanged;
        public event ActivatableChangedHandler OnCanBeChangedChanged;

        public bool Active 
        { 
            get => _active;
            set
            {
                // Once the object is inactive and blocked, every write is ignored. An active
                // object can still be turned off while blocked, and clearing CanBeActivated does
                // not turn it off.
                if (!_active && !CanBeActivated)
                {
                    return;
                }
                
                var changed = _active != value;
                _active = value;
                if (changed)
                {
                    OnChanged?.Invoke();
                }
            }
        }
        
        public void Toggle()
        {
            Active = !Active;
        }
        
        [UsedImplicitly]
        public bool CanBeActivated
        {
            get => _canBeActivated;
            set
            {
                var changed = _canBeActivated != value;
                _canBeActivated = value;
                if (changed)
                {
                    OnCanBeChangedChanged?.Invoke();
                }
            }
        }
    }
}
