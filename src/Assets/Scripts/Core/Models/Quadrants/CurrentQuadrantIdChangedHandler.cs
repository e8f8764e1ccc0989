/*
 * Callback carrying the quadrant id that just became current.
 */
namespace RALVALOR.Core.Models.Quadrants
{
    public delegate void CurrentQuadrantIdChangedHandler(QuadrantId quadrantId);
}
