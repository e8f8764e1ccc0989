/*
 * Extension methods that narrow an agent's type environment either to its assigned building's area
 * or to the building itself. Both return the result of WithRestriction, and both throw
 * ArgumentException when the agent has no assigned building.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings.Assignments;

namespace RALVALOR.Core.Environments
{
    public static class AgentsEnvironmentExtensions
    {
        public static ITypeEnvironment<T, Agent> WithinRadiusOfAssignedBuilding<T>(this ITypeEnvironment<T, Agent> typeEnvironment)
        {
            // The building is cast with as, so only buildings that implement IHasBuildingArea
            // supply an area to restrict to.
            var area = typeEnvironment.Subject.AssignedBuilding
                .Map(b => b as IHasBuildingArea)
                .Map(b => b.Area);
                
            return area
                .Map(typeEnvironment.WithRestriction)
                .OrElseGet(() => throw new ArgumentException("agent must be assigned to a building"));
        }

        public static ITypeEnvironment<T, Agent> OnAssignedBuilding<T>(this ITypeEnvironment<T, Agent> typeEnvironment)
        {
            return typeEnvironment.Subject.AssignedBuilding
                .Map(typeEnvironment.WithRestriction)
                .OrElseGet(() => throw new ArgumentException("agent must be assigned to a building"));
        }
    }
}
