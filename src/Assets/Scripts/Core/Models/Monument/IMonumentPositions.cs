/*
 * The monument's center and three position sets: its outline, an extended area, and all positions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.Models.Monument
{
    public interface IMonumentPositions
    {
        Position Center { get; }
        ISet<Position> OutlinePositions { get; }
        ISet<Position> ExtendedPositions { get; }
        ISet<Position> AllPositions { get; }
    }
}
