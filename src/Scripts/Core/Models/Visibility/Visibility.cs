/*
 * Holds a visible or hidden status and raises OnStatusChanged only when Show or Hide actually
 * changes it. Initialize overwrites the status silently, for setting up state without notifying
 * listeners.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Visibility
{
    public class Visibility : IVisibility
    {
        private VisibilityStatus _status;

        public Visibility(VisibilityStatus status)
        {
            _status = status;
        }

        public event VisibilityStatusChangedHandler OnStatusChanged;

        public VisibilityStatus Status
        {
            get => _status;
            private set
            {
                // Calling Show twice raises the event once; the second call stores the same value
                // and stays silent.
                var statusChanged = _status != value;
                _status = value;

                if (statusChanged)
                {
                    OnStatusChanged?.Invoke(_status);
                }
            }
        }

        public void Show()
        {
            Status = VisibilityStatus.Visible;
        }

        public void Hide()
        {
            Status = VisibilityStatus.Hidden;
        }
        
        /// <summary>
        /// Writes the field directly, not through the property, so no event is raised.
        /// </summary>
        public void Initialize(VisibilityStatus status)
        {
            _status = status;
        }
    }
}
