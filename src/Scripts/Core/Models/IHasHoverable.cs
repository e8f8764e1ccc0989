/*
 * Exposes the IHoverable that belongs to an object.
 */
namespace RALVALOR.Core.Models
{
    public interface IHasHoverable
    {
        IHoverable Hoverable { get; }
    }
}
