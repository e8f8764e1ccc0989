/*
 * A handler type that receives the QuadrantId of the newly current quadrant.
 */
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models
{
    public delegate void CurrentQuadrantChangedHandler(QuadrantId quadrantId);
}
