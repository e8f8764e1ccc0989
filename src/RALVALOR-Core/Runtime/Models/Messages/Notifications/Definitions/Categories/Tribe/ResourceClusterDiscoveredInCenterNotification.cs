/*
 * Triggered notification for a resource cluster discovered in the centre quadrant. Its conditions
 * always pass, so the trigger registration is the only filter. Clicking it moves the camera to the
 * context position.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class ResourceClusterDiscoveredInCenterNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.ResourceClusterDiscoveredInCenter;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The registration is limited to QuadrantId.Center, so clusters found in any other
            // quadrant do not match.
            triggers.OnResourceClusterDiscovered(QuadrantId.Center);
        }

        public override Action<IMessageContext, INotificationActions> ClickAction { get; } =
            (context, actions) => { actions.MoveCameraTo(context.Position); };
    }
}
