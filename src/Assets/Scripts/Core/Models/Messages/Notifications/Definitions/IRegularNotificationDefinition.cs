/*
 * An empty interface that declares no members and extends nothing.
 */
namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public interface IRegularNotificationDefinition
    {
    }
}
