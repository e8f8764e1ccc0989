/*
 * Tickable service that reports shadow tentacle changes as a set of affected positions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.FX
{
    public delegate void ShadowTentacleChangedHandler(ISet<Position> positions);

    public interface IShadowTentacleService : ITickable
    {
        event ShadowTentacleChangedHandler OnShadowTentacleChanged;
    }
}
