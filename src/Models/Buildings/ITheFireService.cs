/*
 * Exposes the TheFire building and an event that hands the TheFire instance to its handlers when
 * it is placed.
 */
using RALVALOR.Core.Models.Buildings.Types;

namespace RALVALOR.Core.Models.Buildings
{
    public delegate void TheFirePlacedHandler(TheFire theFire);

    public interface ITheFireService
    {
        event TheFirePlacedHandler OnTheFirePlaced;

        TheFire TheFire { get; }
    }
}
