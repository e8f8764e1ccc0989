/*
 * Enumerates the two tree variants, Normal and Dead.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public enum TreeType
    {
        Normal, Dead
    }
}
