/*
 * The parameterless handler type for IHoverable's unhover event.
 */
namespace RALVALOR.Core.Models
{
    public delegate void UnhoveredHandler();
}
