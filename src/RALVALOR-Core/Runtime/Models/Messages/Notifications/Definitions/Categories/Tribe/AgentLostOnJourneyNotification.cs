/*
 * Triggered notification for agents that disappear with the LostOnJourney reason. Its conditions
 * always pass. Unlike the other disappearance definitions here, it has no ClickAction override.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class AgentLostOnJourneyNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.AgentLostOnJourney;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // Matches only the LostOnJourney reason and ignores the agent argument.
            triggers.OnAgentDisappears((_, reason) =>
                                           DisappearingReason.LostOnJourney == reason);
        }
    }
}
