/*
 * Exposes the IPositionable that belongs to an object.
 */
namespace RALVALOR.Core.Models
{
    public interface IHasPositionable
    {
        IPositionable Positionable { get; }
    }
}
