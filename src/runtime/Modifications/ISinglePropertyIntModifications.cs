/*
 * Int counterpart of the float modifications contract: Calculate applies the registered
 * modifications to an int base value, and the Add variants register a value function under an id,
 * either unscoped or tied to one journey, quadrant, water level, faction or employment type.
 */
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Modifications
{
    public interface ISinglePropertyIntModifications : IModifications
    {
        int Calculate(int intBaseValue);
        void Add(object id, System.Func<int> valueFunc);
        void AddJourney(object id, System.Func<int> valueFunc, int journeyId);
        void AddQuadrant(object id, System.Func<int> valueFunc, QuadrantId quadrantId);
        void AddWaterLevel(object id, System.Func<int> valueFunc, WaterLevel waterLevel);
        void AddFaction(object id, System.Func<int> valueFunc, FactionType factionType);
        void AddEmployment(object id, System.Func<int> valueFunc, AgentEmploymentType employmentType);
    }
}
