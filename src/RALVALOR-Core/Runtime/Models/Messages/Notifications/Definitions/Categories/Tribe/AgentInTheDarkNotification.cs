/*
 * Regular notification that applies whenever at least one agent is in the dark, and it reports how
 * many.
 */
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class AgentInTheDarkNotification : RegularNotificationDefinition
    {
        public override NotificationId Id => NotificationId.AgentInTheDark;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var count = environment.AgentsInTheDark;
            // Count is written only on success: with 2 agents in the dark, context.Count becomes 2
            // and the result is true, while 0 leaves Count untouched and returns false.
            if (count > 0)
            {
                context.Count = count;
                return true;
            }

            return false;
        }
    }
}
