/*
 * Contract for a service that holds one hovered and one focused position and raises an event when
 * either one is set.
 */
namespace RALVALOR.Core.Models
{
    public interface IPositionService
    {
        Position HoveredPosition { get; }
        void Hover(Position position);
        event PositionHoveredHandler OnPositionHovered;
        Position FocusedPosition { get; }
        void Focus(Position position);
        event PositionFocusedHandler OnPositionFocused;
    }
}
