/*
 * Immutable snapshot that copies color, fade, contrast and change mode from TilesGraphicsData, so
 * later edits to the data do not alter an event already raised.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Tiles
{
    public readonly struct TilesGraphicsChange
    {
        public Color Color { get; }
        public float Fade { get; }
        public float Contrast { get; }
        
        public GraphicsChangeMode ChangeMode { get; }
        
        public TilesGraphicsChange(TilesGraphicsData data)
        {
            Color = data.Color;
            Fade = data.Fade;
            Contrast = data.Contrast;
            ChangeMode = data.ChangeMode;
        }
    }
}
