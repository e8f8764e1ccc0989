/*
 * Pairs an act identifier with its balancing definition and the building types that act unlocks,
 * all set once by the constructor and read-only afterwards.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Acts
{
    public class Act : IAct
    {
        public Act(ActId actId, IActDefinition definition, IList<BuildingType> unlockedBuildings)
        {
            Id = actId;
            Definition = definition;
            // The list is stored as passed in, so later changes to the caller's list show through
            // this property.
            UnlockedBuildings = unlockedBuildings;
        }

        public ActId Id { get; }
        public IActDefinition Definition { get; }
        public IList<BuildingType> UnlockedBuildings { get; }
    }
}
