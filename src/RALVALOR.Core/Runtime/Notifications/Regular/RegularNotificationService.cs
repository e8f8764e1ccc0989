/*
 * On each tick, hands every Regular-type blueprint whose conditions currently hold to the
 * notification service for showing.
 */
using System.Linq;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Notifications.Types.Regular {
    public class RegularNotificationService : IRegularNotificationService
    {
        private readonly INotificationService _notificationService;

        [Inject]
        public RegularNotificationService(INotificationService notificationService)
        {
            _notificationService = notificationService;
        }

        public void Tick(Tick tick)
        {
            // The tick argument is not read. Conditions are re-evaluated on every call, so a
            // blueprint whose conditions stay true is passed to ShowNotification again on each
            // tick.
            _notificationService.NotificationBlueprints.Where(blueprint => blueprint.Definition.Type == NotificationType.Regular)
                .Where(blueprint => blueprint.ConditionsFulfilled)
                .ForEach(_notificationService.ShowNotification);
        }
    }
}
