/*
 * A map shape built from seven equal hexagons: one at the origin and six around it, each
 * registered as a quadrant. The constructor records the three sizing values and builds everything
 * at once. It fills the quadrant id set, a shape per quadrant, a reverse lookup from position to
 * quadrant, and finally the union of all positions. The lookups and GetNeighbouringQuadrant read
 * these collections, and ToDto keeps only the three constructor values.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util.Collections;

namespace RALVALOR.Core.Maps.Shapes
{
    public class SevenHexagonsShape : IMapShape
    {
        public ISet<QuadrantId> Quadrants { get; } = new HashSet<QuadrantId>();
        
        private readonly IDictionary<QuadrantId, IShape> _quadrants = new Dictionary<QuadrantId, IShape>();
        /// <summary>
        /// Filled alongside _quadrants so that GetQuadrantId is a single lookup.
        /// </summary>
        private readonly IDictionary<Position, QuadrantId> _quadrantsByPosition = new Dictionary<Position, QuadrantId>();

        public SevenHexagonsShape(int edgeLength, int numberOfSectorsPerOutpostQuadrant, int numberOfSectorsInCenterQuadrant)
        {
            EdgeLength = edgeLength;
            NumberOfSectorsPerOutpostQuadrant = numberOfSectorsPerOutpostQuadrant;
            NumberOfSectorsInCenterQuadrant = numberOfSectorsInCenterQuadrant;
            GeneratePositions(edgeLength);
        }

        private void GeneratePositions(int edgeLength)
        {
            List<Position> result = new List<Position>();
            
            result.AddRange(AddQuadrant(QuadrantId.Center, new HexagonShape(Position.Origin, edgeLength)));
            // Each outer center lies edgeLength steps in one direction and edgeLength + 1 in the
            // next, which puts it 2·edgeLength + 1 from the origin, one more than twice the
            // radius. Neighbouring hexagons therefore touch without sharing positions. For
            // example, with edgeLength 2, NorthEast's center is 2 steps up-right and then 3 right.
            result.AddRange(AddQuadrant(QuadrantId.NorthEast, new HexagonShape(Position.Origin.GoUpRight(edgeLength).GoRight(edgeLength + 1), edgeLength)));
            result.AddRange(AddQuadrant(QuadrantId.SouthEast, new HexagonShape(Position.Origin.GoRight(edgeLength).GoDownRight(edgeLength + 1), edgeLength)));
            result.AddRange(AddQuadrant(QuadrantId.South, new HexagonShape(Position.Origin.GoDownRight(edgeLength).GoDownLeft(edgeLength + 1), edgeLength)));
            result.AddRange(AddQuadrant(QuadrantId.SouthWest, new HexagonShape(Position.Origin.GoDownLeft(edgeLength).GoLeft(edgeLength + 1), edgeLength)));
            result.AddRange(AddQuadrant(QuadrantId.NorthWest, new HexagonShape(Position.Origin.GoLeft(edgeLength).GoUpLeft(edgeLength + 1), edgeLength)));
            result.AddRange(AddQuadrant(QuadrantId.North, new HexagonShape(Position.Origin.GoUpLeft(edgeLength).GoUpRight(edgeLength + 1), edgeLength)));
            
            // The set collapses any repeated positions in the concatenated list.
            Positions = new ReadOnlySet<Position>(result);
        }

        private IEnumerable<Position> AddQuadrant(QuadrantId quadrantId, IShape shape)
        {
            Quadrants.Add(quadrantId);
            _quadrants[quadrantId] = shape;
            foreach (Position position in shape.Positions)
            {
                // If a position belonged to two quadrants, the later one would overwrite the
                // earlier entry.
                _quadrantsByPosition[position] = quadrantId;
            }

            // Returned so the caller can build the union of all quadrant positions.
            return shape.Positions;
        }

        public ReadOnlySet<Position> Positions { get; private set; }
        public int Count => Positions.Count;
        public Position Center => Position.Origin;

        public bool Contains(Position position)
        {
            return Positions.Contains(position);
        }

        public IShape GetQuadrant(QuadrantId quadrantId)
        {
            // The dictionary indexer throws KeyNotFoundException for an unregistered id.
            // GetQuadrantId throws the same way for a position outside the shape.
            return _quadrants[quadrantId];
        }

        public QuadrantId GetQuadrantId(Position position)
        {
            return _quadrantsByPosition[position];
        }

        public bool HasQuadrant(QuadrantId quadrantId)
        {
            return _quadrants.ContainsKey(quadrantId);
        }

        /// <summary>
        /// Returns a quadrant whose center is exactly edgeLength + 1 steps away and which does not
        /// contain the position. That places the position on the ring just outside that hexagon.
        /// When several quadrants match, the first in dictionary enumeration wins.
        /// </summary>
        public QuadrantId? GetNeighbouringQuadrant(Position position)
        {
            int distance = EdgeLength + 1;
            
            // Positions fewer than edgeLength steps from the origin lie inside the center
            // hexagon's edge ring and are never beside another hexagon, so they return null early.
            // For example, with edgeLength 3, a position 2 steps out returns null at once. A
            // position 3 steps out goes on to the scan and matches a quadrant whose center is 4
            // steps from it.
            if (_quadrants[QuadrantId.Center].Center.DistanceTo(position) < distance - 1)
            {
                return null;
            }
            
            foreach ((QuadrantId quadrant, IShape quadrantShape) in _quadrants)
            {
                if (quadrantShape.Center.DistanceTo(position) == distance && !quadrantShape.Contains(position))
                {
                    return quadrant;
                }
            }

            return null;
        }

        public int EdgeLength { get; }
        public int NumberOfSectorsPerOutpostQuadrant { get; }
        public int NumberOfSectorsInCenterQuadrant { get; }
        /// <summary>
        /// Only the three constructor values are stored, so the quadrants and positions can be
        /// rebuilt from them.
        /// </summary>
        public MapShapeDto ToDto() =>
            new MapShapeDto(MapShapeType.SevenHexagonsShape, EdgeLength, NumberOfSectorsPerOutpostQuadrant,
                NumberOfSectorsInCenterQuadrant);
    }
}
