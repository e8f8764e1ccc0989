/*
 * A handler type that receives the focused Position.
 */
namespace RALVALOR.Core.Models
{
    public delegate void PositionFocusedHandler(Position position);
}
