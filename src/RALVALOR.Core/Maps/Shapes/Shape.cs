/*
 * Holds a fixed set of hex positions and, while the constructor adds them, widens running Q and R
 * bounds. Center is derived from those bounds, not from the positions themselves.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.Collections;
using UnityEngine;

namespace RALVALOR.Core.Maps.Shapes
{
    public class Shape : IShape
    {
        public Shape() : this(Enumerable.Empty<Position>()) { }

        public Shape(IEnumerable<Position> positions)
        {
            // Materialize the input so a lazy or single-pass sequence is read only once, and the
            // bounds loop and the set see the same positions.
            positions = positions.ToList();

            foreach (var position in positions)
            {
                Add(position);
            }

            Positions = new ReadOnlySet<Position>(positions);
        }

        private void Add(Position position)
        {
            _qMin = Mathf.Min(_qMin, position.Q);
            _qMax = Mathf.Max(_qMax, position.Q);
            _rMin = Mathf.Min(_rMin, position.R);
            _rMax = Mathf.Max(_rMax, position.R);
        }

        public ReadOnlySet<Position> Positions { get; }

        public int Count => Positions.Count;

        /// <summary>
        /// Rounds half the span up, then offsets by the minimum. For example, Q from 1 to 4 gives
        /// ceil(3/2) + 1 = 3. R bounds feed the first argument and Q bounds the second.
        /// </summary>
        public Position Center => Position.Of(Mathf.CeilToInt((_rMax - _rMin) / 2f) + _rMin, Mathf.CeilToInt((_qMax - _qMin) / 2f) + _qMin);

        public bool Contains(Position position)
        {
            return Positions.Contains(position);
        }

        // mixed coordinates for q, r and s:
        // s = -q -r
        // excluding s, because it's always determined by q and r
        // see: https://www.redblobgames.com/grids/hexagons/#map-storage

        private int _qMin = int.MaxValue;
        /// <summary>
        /// The minimums start at int.MaxValue and the maximums at int.MinValue, so the first added
        /// position replaces all four bounds.
        /// </summary>
        private int _qMax = int.MinValue;

        private int _rMin = int.MaxValue;
        private int _rMax = int.MinValue;
    }
}
