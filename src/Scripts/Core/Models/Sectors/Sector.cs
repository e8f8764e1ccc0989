/*
 * Holds one sector of a quadrant: its positions, center and index, plus which explorer, if any,
 * has claimed it. An Explorer value of -1 means unclaimed. ReserveExplorer sets the claim,
 * ReleaseExplorer resets it to -1, and IsReserved tests for -1. Edge positions are computed from
 * Positions the first time they are read and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Sectors
{
    public class Sector
    {
        private ISet<Position> _edgePositions = new HashSet<Position>();

        public Sector(QuadrantId quadrantId, int sectorIndex, Position center, ISet<Position> positions) {
            QuadrantId = quadrantId;
            SectorIndex = sectorIndex;
            Center = center;
            Positions = positions;
            Explorer = -1;
        }

        public Position Center { get; }
        
        public ISet<Position> Positions { get; }

        public QuadrantId QuadrantId { get; }
        
        public int Explorer { get; private set; }

        public int SectorIndex { get; }

        public ISet<Position> EdgePositions
        {
            get
            {
                // An empty cache counts as not yet computed, so a sector whose edge set comes out
                // empty recomputes it on every read.
                if (_edgePositions.Count == 0)
                    _edgePositions = Positions.FindEdgePositions().ToHashSet();

                return _edgePositions;
            }
        }

        public void ReserveExplorer(int explorerId)
        {
            Explorer = explorerId;
        }

        public void ReleaseExplorer()
        {
            Explorer = -1;
        }

        public bool IsReserved => Explorer != -1;
        
        public SectorDto ToDto()
        {
            return new SectorDto(
                new SectorId(QuadrantId, SectorIndex),
                Center.ToDto(),
                Explorer
            );
        }
    }
}
