/*
 * Wraps each TilesGraphicsData in a new TilesGraphicsChange snapshot and raises OnTileColorChanged
 * on both Initialize and Update, whether or not anything differs; only the observable extension
 * filters out repeats.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Tiles
{
    public class TilesGraphics : GraphicsProfileEntry<TilesGraphicsData>
    {
        public TilesGraphicsChange TilesGraphicsChange;
        
        public event TileColorChangedHandler OnTileColorChanged;
        
        public override void Initialize(TilesGraphicsData data)
        {
            TilesGraphicsChange = new TilesGraphicsChange(data);
            OnTileColorChanged?.Invoke(TilesGraphicsChange);
        }
        
        public override void Update(TilesGraphicsData data)
        {
            TilesGraphicsChange = new TilesGraphicsChange(data);
            OnTileColorChanged?.Invoke(TilesGraphicsChange);
        }
    }
}
