/*
 * Float contract for a set of modifications on one property: Calculate applies them to a base
 * value, and each Add variant registers a value function under an id, optionally scoped to a
 * journey, quadrant, faction or employment type.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Modifications
{
    public interface ISinglePropertyFloatModifications : IModifications
    {
        float Calculate(float baseValue);
        void Add(object id, System.Func<float> valueFunc);
        void AddJourney(object id, System.Func<float> valueFunc, int journeyId);
        void AddQuadrant(object id, System.Func<float> valueFunc, QuadrantId quadrantId);
        void AddFaction(object id, System.Func<float> valueFunc, FactionType factionType);
        void AddEmployment(object id, System.Func<float> valueFunc, AgentEmploymentType employmentType);
    }
}
