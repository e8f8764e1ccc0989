/*
 * Parameterless callback used by IQuadrant.OnChanged.
 */
namespace RALVALOR.Core.Models.Quadrants
{
    public delegate void QuadrantChangedHandler();
}
