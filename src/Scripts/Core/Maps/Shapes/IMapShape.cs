/*
 * A shape split into quadrants: quadrant ids, each quadrant's shape, the quadrant of a position or
 * a nullable neighbouring one, edge length, sector counts, and conversion to a DTO.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Maps.Shapes
{
    public interface IMapShape : IShape
    {
        ISet<QuadrantId> Quadrants { get; }
        IShape GetQuadrant(QuadrantId quadrantId);
        QuadrantId GetQuadrantId(Position position);
        bool HasQuadrant(QuadrantId quadrantId);
        QuadrantId? GetNeighbouringQuadrant(Position position);
        int EdgeLength { get; }
        int NumberOfSectorsPerOutpostQuadrant { get; }
        int NumberOfSectorsInCenterQuadrant { get; }
        MapShapeDto ToDto();
    }
}
