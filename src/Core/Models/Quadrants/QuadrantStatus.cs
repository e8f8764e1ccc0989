/*
 * Treats abandoned and destroyed quadrants alike as unavailable.
 */
namespace RALVALOR.Core.Models.Quadrants
{
    public static class QuadrantStatusExtensions
    {
        public static bool IsUnavailable(this QuadrantStatus status) => status is QuadrantStatus.Abandoned or QuadrantStatus.Destroyed;
    }
}
