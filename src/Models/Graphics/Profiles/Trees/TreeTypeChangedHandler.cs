/*
 * Delegate type for handlers that receive one TreesGraphicsChange value.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public delegate void TreeTypeChangedHandler(TreesGraphicsChange treesGraphicsChange);
}
