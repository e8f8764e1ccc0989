/*
 * Holds at most one selected journey and announces changes through OnJourneySelectedChanged.
 */
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys {
    public class SelectedJourneyService : ISelectedJourneyService {
        public event JourneySelectedHandler OnJourneySelectedChanged;
        
        private IJourney _selectedJourney;
        
        public Optional<IJourney> SelectedJourney => Optional.Of(_selectedJourney);
        
        public void Select(IJourney journey) {
            SetSelection(journey);
        }

        public void ClearSelection() {
            SetSelection(null);
        }

        private void SetSelection(IJourney value) {
            var oldValue = _selectedJourney;
            // The static Equals handles null on either side, so reselecting the same journey or
            // clearing twice raises no event; clearing passes null to handlers.
            if (Equals(value, oldValue)) return;
            _selectedJourney = value;
            OnJourneySelectedChanged?.Invoke(value);
        }
    }
}
