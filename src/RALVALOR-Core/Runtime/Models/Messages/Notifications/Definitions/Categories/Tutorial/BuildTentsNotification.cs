/*
 * Tutorial prompt tied to a configured tick. When checked, it applies while fewer tents exist than
 * the configured target.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class BuildTentsNotification : TriggeredNotificationDefinition
    {
        [Header("Conditions")]
        [SerializeField] int displayedOnTick;
        /// <summary>
        /// This is the tent target. Without serialized data it stays 0, and the condition then
        /// fails for any count of zero or more.
        /// </summary>
        [SerializeField] int numberOfTents;

        public override NotificationId Id => NotificationId.BuildTents;

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            triggers.OnTick(displayedOnTick);
        }

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            // This local shadows the field of the same name. The comparison below needs this. to
            // reach the configured target rather than the built count.
            var numberOfTents = environment.GetNumberOfBuildings(BuildingType.Tent);
            // With a target of 3, 2 built tents give true and 3 built tents give false.
            return this.numberOfTents > numberOfTents;
        }
    }
}
