/*
 * A fixed hexagon made of every position within radius steps of the center. The positions are
 * captured once at construction into a read-only set, which Count and Contains then query.
 */
using RALVALOR.Core.Util.Collections;

namespace RALVALOR.Core.Maps.Shapes
{
    public class HexagonShape : IShape
    {
        public HexagonShape(Position center, int radius)
        {
            Center = center;
            Positions = new ReadOnlySet<Position>(center.WithinDistance(radius));
        }
        
        public int Count => Positions.Count;
        public Position Center { get; }

        public bool Contains(Position position)
        {
            return Positions.Contains(position);
        }

        public ReadOnlySet<Position> Positions { get; }
    }
}
