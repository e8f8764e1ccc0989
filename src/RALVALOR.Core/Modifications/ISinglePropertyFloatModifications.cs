/*
 * Float modifications for one implicit value, so Calculate needs only a base value and no property
 * name. Add registers an id with a value function. The specialised adds restrict by journey,
 * quadrant, water level, faction or employment type.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Modifications
{
    public interface ISinglePropertyFloatModifications : IModifications
    {
        float Calculate(float baseValue);
        void Add(object id, Func<float> valueFunc);
        void AddJourney(object id, Func<float> valueFunc, int journeyId);
        void AddQuadrant(object id, Func<float> valueFunc, QuadrantId quadrantId);
        void AddWaterLevel(object id, Func<float> valueFunc, WaterLevel waterLevel);
        void AddFaction(object id, Func<float> valueFunc, FactionType factionType);
        void AddEmployment(object id, Func<float> valueFunc, AgentEmploymentType employmentType);
        /// <summary>
        /// The full overload: five positional arrays restrict by agents, philosophical groups,
        /// assigned buildings, quadrants and factions, and ignoreIfActive defaults to null.
        /// </summary>
        void Add(object id, Func<float> valueFunc, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions, object ignoreIfActive = null);
    }
}
