/*
 * Defines the triggered notification for an agent that disappears out of discontent. It differs
 * from the default disappearance definition only in the reason it filters on. Its conditions
 * always pass, and a click moves the camera to the context position.
 */
using System;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class AgentDiscontentDisappearedNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.AgentDiscontentDisappeared;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // Only the Discontent reason matches; the agent argument is discarded.
            triggers.OnAgentDisappears((_, reason) =>
                                           DisappearingReason.Discontent == reason);
        }

        public override Action<IMessageContext, INotificationActions> ClickAction { get; } =
            (context, actions) => { actions.MoveCameraTo(context.Position); };
    }
}
