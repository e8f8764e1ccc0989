/*
 * A read-only set of positions with a count, a center and a membership test.
 */
using RALVALOR.Core.Util.Collections;

namespace RALVALOR.Core.Maps.Shapes
{
    public interface IShape
    {
        ReadOnlySet<Position> Positions { get; }
        int Count { get; }
        Position Center { get; }
        bool Contains(Position position);
    }
}
