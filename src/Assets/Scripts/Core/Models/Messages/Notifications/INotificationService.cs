/*
 * A tickable service that keeps the observable collection of active notifications and the list of
 * blueprints, and shows a blueprint on request.
 */
using System.Collections.Generic;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Messages.Notifications
{
    public interface INotificationService : ITickable
    {
        IReactiveCollection<INotification> ActiveNotifications { get; }
        IList<INotificationBlueprint> NotificationBlueprints { get; }

        void ShowNotification(INotificationBlueprint notificationBlueprint);
    }
}
