/*
 * A set of positions that can be enumerated and tested with Contains, passed to
 * ITypeEnvironment.WithRestriction.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Environments
{
    public interface IPositionRestriction
    {
        IEnumerable<Position> Positions { get; }
        bool Contains(Position position);
    }
}
