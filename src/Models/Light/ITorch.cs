/*
 * Torch light as a position-to-intensity map plus a per-position lookup.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Light
{
    public interface ITorch
    {
        IEnumerable<KeyValuePair<Position, int>> LightMap { get; }
        int LightOn(Position position);
    }
}
