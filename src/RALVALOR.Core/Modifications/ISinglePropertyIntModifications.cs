/*
 * Integer modifications for one implicit value, so Calculate needs only a base value. Add
 * registers an id with a value function, and the specialised adds restrict by journey, quadrant,
 * water level, faction or employment type.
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
    public interface ISinglePropertyIntModifications : IModifications
    {
        int Calculate(int baseValue);
        void Add(object id, Func<int> valueFunc);
        void AddJourney(object id, Func<int> valueFunc, int journeyId);
        void AddQuadrant(object id, Func<int> valueFunc, QuadrantId quadrantId);
        void AddWaterLevel(object id, Func<int> valueFunc, WaterLevel waterLevel);
        void AddFaction(object id, Func<int> valueFunc, FactionType factionType);
        void AddEmployment(object id, Func<int> valueFunc, AgentEmploymentType employmentType);
        /// <summary>
        /// The array parameters here are named agentIds, philosophicalGroups and assignedBuildings,
        /// unlike the float form, so calls that use named arguments differ between the two.
        /// </summary>
        void Add(object id, Func<int> valueFunc, int[] agentIds, PhilosophyType[] philosophicalGroups, BuildingType[] assignedBuildings, QuadrantId[] quadrantIdRestrictions, FactionType[] factionRestrictions, object ignoreIfActive = null);
    }
}
