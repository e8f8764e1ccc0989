/*
 * Handler that passes the tile for the hole-made event.
 */
namespace RALVALOR.Core.Models.Tiles
{
    public delegate void HoleMadeHandler(ITile tile);
}
