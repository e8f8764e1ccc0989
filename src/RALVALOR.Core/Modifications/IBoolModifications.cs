/*
 * A set of flag modifications. Calculate turns a base bool into the effective one. Each Enable
 * call registers an id, optionally restricted to agents, a journey, water levels, a faction or
 * assigned building types.
 */
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Modifications
{
    public interface IBoolModifications : IModifications
    {
        bool Calculate(bool baseValue);
        void Enable(object id);
        void EnableAgent(object id, params int[] agentIdRestrictions);
        void EnableJourney(object id, int journeyId);
        void EnabledWaterLevels(object id, params WaterLevel[] waterLevels);
        void EnableFaction(object id, FactionType factionType);
        void EnableAssignedBuilding(object id, params BuildingType[] buildingTypes);
    }
}
