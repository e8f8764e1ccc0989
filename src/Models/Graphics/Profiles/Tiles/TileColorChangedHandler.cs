/*
 * Names the Instant and Locust graphics change modes and declares a callback that carries a tile
 * color change.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Tiles
{
    public enum GraphicsChangeMode
    {
        Instant, Locust
    }
    
    public delegate void TileColorChangedHandler(TilesGraphicsChange change);
}
