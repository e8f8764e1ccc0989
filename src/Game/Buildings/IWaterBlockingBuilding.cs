/*
 * Maps each position the building occupies to a water-blocking element tagged with its placement
 * tick. The sequence is lazy and builds new elements on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
public interface IWaterBlockingBuilding
    : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
{
    [PublicAPI]
    IEnumerable<IWaterBlockingElement> WaterBlockingElements => 
        Positions.Select(p => (IWaterBlockingElement) new WaterBlockingElement(p, PlacedAtTick));
}
}
