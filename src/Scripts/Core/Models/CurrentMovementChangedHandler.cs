/*
 * A handler type that receives the new Movement when the current movement changes.
 */
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Models
{
    public delegate void CurrentMovementChangedHandler(Movement movement);
}
