/*
 * Immutable snapshot of the tree type and change mode copied from TreesGraphicsData; TreesGraphics
 * compares both fields to decide whether Update raises its event.
 */
using RALVALOR.Core.Models.Graphics.Profiles.Tiles;

namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public readonly struct TreesGraphicsChange
    {
        public TreeType TreeType { get; }
        public GraphicsChangeMode ChangeMode { get; }
        
        public TreesGraphicsChange(TreesGraphicsData treesGraphicsData)
        {
            TreeType = treesGraphicsData.TreeType;
            ChangeMode = treesGraphicsData.ChangeMode;
        }
    }
}
