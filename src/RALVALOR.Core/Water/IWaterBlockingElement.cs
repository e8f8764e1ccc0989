/*
 * A water-blocking object, described by its position and the tick at which it was created.
 */
namespace RALVALOR.Core.Models.Tiles.Water
{
    public interface IWaterBlockingElement
    {
        Position Position { get; }
        int CreatedAtTick { get; }
    }
}
