/*
 * Triggered notification tied to exploration of the centre sector. Its conditions always pass, so
 * the trigger registration alone narrows when it applies. Clicking it moves the camera to the
 * context position.
 */
using System;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class CenterSectorExplorationNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.CenterSectorExploration;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The trigger is registered for QuadrantId.Center only, so exploring any other
            // quadrant does not match this definition.
            triggers.OnSectorExplored(QuadrantId.Center);
        }

        public override Action<IMessageContext, INotificationActions> ClickAction { get; } =
            (context, actions) => { actions.MoveCameraTo(context.Position); };
    }
}
