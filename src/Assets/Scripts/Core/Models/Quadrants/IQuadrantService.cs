/*
 * Looks up a quadrant by id and lists all quadrants as well as the unlocked ones.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Quadrants
{
    public interface IQuadrantService
    {
        IQuadrant GetQuadrant(QuadrantId id);
        IEnumerable<IQuadrant> Quadrants { get; }
        IEnumerable<IQuadrant> UnlockedQuadrants { get; }
    }
}
