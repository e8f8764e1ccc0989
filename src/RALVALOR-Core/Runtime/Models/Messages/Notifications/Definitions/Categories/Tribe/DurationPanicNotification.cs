/*
 * Regular notification that applies for as long as the panicking perk is active in the
 * environment.
 */
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class DurationPanicNotification : RegularNotificationDefinition
    {
        public override NotificationId Id => NotificationId.DurationPanic;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return environment.PerkIsActive(PerkType.PanickingPerk);
        }
    }
}
