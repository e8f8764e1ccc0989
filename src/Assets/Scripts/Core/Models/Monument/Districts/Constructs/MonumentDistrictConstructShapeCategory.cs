/*
 * Three size classes, small to large, for district construct shapes.
 */
namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public enum MonumentDistrictConstructShapeCategory
    {
        Small,
        Medium,
        Large
    }
}
