/*
 * Answers whether a position blocks water, and raises an event when blocking changes.
 */
namespace RALVALOR.Core.Models.Tiles.Water
{
    public delegate void WaterBlockingChangedHandler();
    public interface IWaterBlockingElements
    {
        event WaterBlockingChangedHandler OnChanged;
        bool BlocksWater(Position position);
    }
}
