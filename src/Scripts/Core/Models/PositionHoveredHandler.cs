/*
 * A handler type that receives the hovered Position.
 */
namespace RALVALOR.Core.Models
{
    public delegate void PositionHoveredHandler(Position position);
}
