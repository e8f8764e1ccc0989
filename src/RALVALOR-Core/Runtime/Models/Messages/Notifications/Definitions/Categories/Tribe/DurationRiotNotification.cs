/*
 * Regular notification that applies for as long as the rioting perk is active in the environment.
 */
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class DurationRiotNotification : RegularNotificationDefinition
    {
        public override NotificationId Id => NotificationId.DurationRiot;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return environment.PerkIsActive(PerkType.RiotingPerk);
        }
    }
}
