/*
 * Tickable service that reports shadow fog changes as a set of affected positions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.FX
{
    public delegate void ShadowFogChangedHandler(ISet<Position> positions);
    
    public interface IShadowFogService : ITickable
    {
        event ShadowFogChangedHandler OnShadowFogChanged;
    }
}
