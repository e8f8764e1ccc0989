/*
 * Hover state with Hover and Unhover calls and an event for each.
 */
namespace RALVALOR.Core.Models
{
    public interface IHoverable
    {
        event HoveredHandler OnHovered;
        event UnhoveredHandler OnUnhovered;
        bool Hovered { get; }
        void Hover();
        void Unhover();
    }
}
