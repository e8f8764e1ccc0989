/*
 * Regular tutorial hint that applies only when three checks all pass: the agent count has reached
 * capacity, at least two tents exist, and more than 100 ticks have passed.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class BuildMoreTents : RegularNotificationDefinition
    {
        public override NotificationId Id => NotificationId.BuildMoreTents;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var agentCapacity = environment.AgentCapacity;

            // With capacity 10, 10 agents, 2 tents and tick 101 the result is true. At tick 100 or
            // with 1 tent it is false. The && order skips the later checks once one fails.
            return environment.Agents.Count() >= agentCapacity
                   && environment.GetNumberOfBuildings(BuildingType.Tent) >= 2
                   && environment.TimeInTicks > 100;
        }
    }
}
