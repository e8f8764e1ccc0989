/*
 * An act: its ActId, its definition, and the building types it unlocks.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Acts
{
    public interface IAct
    {
        ActId Id { get; }
        IActDefinition Definition { get; }
        IList<BuildingType> UnlockedBuildings { get; }
    }
}
