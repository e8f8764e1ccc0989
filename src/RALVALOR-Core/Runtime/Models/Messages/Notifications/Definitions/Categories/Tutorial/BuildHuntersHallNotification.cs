/*
 * Tutorial prompt tied to a configured tick. When checked, it applies only if no hunters hall has
 * been built yet.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class BuildHuntersHallNotification : TriggeredNotificationDefinition
    {
        [Header("Conditions")]
        [SerializeField] int displayedOnTick;

        public override NotificationId Id => NotificationId.BuildHuntersHalls;

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            triggers.OnTick(displayedOnTick);
        }

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var numberOfHuntersHalls = environment.GetNumberOfBuildings(BuildingType.HuntersHall);

            // Any hunters hall at all fails the check: 0 halls gives true and 1 gives false.
            return numberOfHuntersHalls == 0;
        }
    }
}
