/*
 * Feeds Triggered-type notification blueprints into the triggered-message machinery of its base
 * class, which receives the game services given to the constructor. The base decides when a
 * message is triggered. This class only supplies the filtered blueprint list and, when asked to
 * show one, checks its conditions before passing it to the notification service.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Messages.Types.Triggered;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Notifications.Types.Triggered {
    public class TriggeredNotificationService : TriggeredMessageService<INotificationBlueprint>, ITriggeredNotificationService
    {
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Only the notification service is kept here; every other injected service goes straight
        /// to the base constructor.
        /// </summary>
        [Inject]
        public TriggeredNotificationService(ISaveGamePersistenceStatusService saveGamePersistenceStatusService, INotificationService notificationService, IAgentService agentService, IBuildingService buildingService, ITheFireService theFireService, ISpiritualUpgradesService spiritualUpgradesService, INightHornService nightHornService, ISunlightService sunlightService, IDisasterService disasterService, IActService actService, ICaravanService caravanService, IInnerConflictService innerConflictService, ISectorExplorationService sectorExplorationService, IResourceClusterService resourceClusterService) : base(saveGamePersistenceStatusService, agentService, buildingService, theFireService, spiritualUpgradesService, nightHornService, sunlightService, disasterService, actService, caravanService, innerConflictService, sectorExplorationService, resourceClusterService)
        {
            _notificationService = notificationService;
        }

        /// <summary>
        /// The Where query is rebuilt on each access and evaluated lazily, so blueprints added to
        /// the notification service after construction are included.
        /// </summary>
        protected override IEnumerable<INotificationBlueprint> Messages => _notificationService.NotificationBlueprints.Where(notification => notification.Definition.Type == NotificationType.Triggered);
        protected override void ShowMessage(INotificationBlueprint notificationBlueprint)
        {
            // Triggering alone does not show anything: the definition's conditions and the shared
            // blueprint condition must also hold. Otherwise the call ends silently.
            if (notificationBlueprint.ConditionsFulfilled)
            {
                _notificationService.ShowNotification(notificationBlueprint);
            }
        }
    }
}
