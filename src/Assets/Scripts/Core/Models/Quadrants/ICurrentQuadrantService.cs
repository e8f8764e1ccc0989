/*
 * Exposes the current quadrant id and announces when it changes.
 */
namespace RALVALOR.Core.Models.Quadrants
{
    public interface ICurrentQuadrantService
    {
        event CurrentQuadrantIdChangedHandler OnCurrentQuadrantIdChanged;
        QuadrantId CurrentQuadrantId { get; }
    }
}
