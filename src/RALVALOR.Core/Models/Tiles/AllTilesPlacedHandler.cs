/*
 * Parameterless handler used by the tile service's all-tiles-placed event.
 */
namespace RALVALOR.Core.Models.Tiles
{
    public delegate void AllTilesPlacedHandler();
}
