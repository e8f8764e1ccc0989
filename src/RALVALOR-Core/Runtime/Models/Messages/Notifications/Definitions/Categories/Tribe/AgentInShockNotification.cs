/*
 * Regular notification that applies whenever at least one agent is in shock, and it reports how
 * many.
 */
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class AgentInShockNotification : RegularNotificationDefinition
    {
        public override NotificationId Id => NotificationId.AgentInShock;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var count = environment.AgentsInShock;
            // Count is written only on success: with 3 agents in shock, context.Count becomes 3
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
