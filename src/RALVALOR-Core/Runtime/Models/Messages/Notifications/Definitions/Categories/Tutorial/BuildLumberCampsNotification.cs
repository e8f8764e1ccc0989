/*
 * Tutorial prompt tied to a configured tick. When checked, it applies only if no lumber camp
 * exists yet.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class BuildLumberCampsNotification : TriggeredNotificationDefinition
    {
        [Header("Conditions")]
        [SerializeField] int displayedOnTick;

        public override NotificationId Id => NotificationId.BuildLumberCamps;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var numberOfLumberCamps = environment.GetNumberOfBuildings(BuildingType.LumberCamp);

            // The check fails once a single lumber camp exists: 0 camps gives true and 1 gives
            // false.
            return numberOfLumberCamps == 0;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            triggers.OnTick(displayedOnTick);
        }
    }
}
