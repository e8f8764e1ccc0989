/*
 * Default IPositionService that stores the hovered and focused positions and raises the matching
 * event only when a new value differs from the stored one.
 */
namespace RALVALOR.Core.Models
{
    public class PositionService : IPositionService
    {
        private Position _hoveredPosition;
        private Position _focusedPosition;

        public event PositionHoveredHandler OnPositionHovered;
        public event PositionFocusedHandler OnPositionFocused;

        public Position HoveredPosition
        {
            get => _hoveredPosition;
            private set
            {
                // Equals blocks repeats: hovering the same position twice fires OnPositionHovered
                // only once, with the new value.
                if (value.Equals(_hoveredPosition)) return;
                _hoveredPosition = value;
                OnPositionHovered?.Invoke(value);
            }
        }

        public void Hover(Position position)
        {
            HoveredPosition = position;
        }
        
        public Position FocusedPosition
        {
            get => _focusedPosition;
            private set
            {
                // Focus follows the same rule as hover, so an equal focus is ignored and focus
                // listeners see only real changes.
                if (value.Equals(_focusedPosition)) return;
                _focusedPosition = value;
                OnPositionFocused?.Invoke(value);
            }
        }
        
        public void Focus(Position position)
        {
            FocusedPosition = position;
        }
    }
}
