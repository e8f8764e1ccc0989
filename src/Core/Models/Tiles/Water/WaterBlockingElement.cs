/*
 * Immutable record of a blocking position and the tick it was created on.
 */
namespace RALVALOR.Core.Models.Tiles.Water
{
    public readonly struct WaterBlockingElement : IWaterBlockingElement
    {
        public WaterBlockingElement(Position position, int createdAtTick)
        {
            Position = position;
            CreatedAtTick = createdAtTick;
        }

        public Position Position { get; }
        public int CreatedAtTick { get; }
    }
}
