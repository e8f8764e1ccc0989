/*
 * Holds one hovered and one focused map Position; each is set by its own method and has its own
 * event.
 */
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models
{
    public interface IPositionService
    {
        event PositionHoveredHandler OnPositionHovered;
        Position HoveredPosition { get; }
        void Hover(Position position);
        
        event PositionFocusedHandler OnPositionFocused;
        Position FocusedPosition { get; }
        void Focus(Position position);
    }
}
