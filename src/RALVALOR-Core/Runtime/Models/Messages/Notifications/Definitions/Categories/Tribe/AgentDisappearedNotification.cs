/*
 * Defines the triggered notification for an agent that disappears with the default reason.
 * ConditionsFulfilled returns true unconditionally, so only the reason filter passed to
 * OnAgentDisappears narrows when it applies. Clicking it moves the camera to the context position.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class AgentDisappearedNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.AgentDisappeared;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The first lambda argument is ignored and only the reason is compared, so a
            // disappearance with any other reason is left to the definition filtering for that
            // reason.
            triggers.OnAgentDisappears((_, reason) =>
                                           DisappearingReason.Default == reason);
        }

        public override Action<IMessageContext, INotificationActions> ClickAction { get; } =
            (context, actions) => { actions.MoveCameraTo(context.Position); };
    }
}
