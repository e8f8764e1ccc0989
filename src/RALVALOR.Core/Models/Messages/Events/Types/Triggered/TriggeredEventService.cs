/*
 * Supplies the shared triggered-message base class with the event service's events of type
 * Triggered and shows them through that service. All constructor services except the event service
 * pass straight to the base class, and only the event service is kept here.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Triggered
{
    using System.Collections.Generic;
    using System.Linq;
    using RALVALOR.Core.Models.Acts;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Buildings;
    using RALVALOR.Core.Models.Caravan;
    using RALVALOR.Core.Models.Disasters;
    using RALVALOR.Core.Models.InnerConflict;
    using RALVALOR.Core.Models.Light;
    using RALVALOR.Core.Models.Messages.Events.Definitions;
    using RALVALOR.Core.Models.Messages.Types.Triggered;
    using RALVALOR.Core.Models.NightHorn;
    using RALVALOR.Core.Models.ResourceClusters;
    using RALVALOR.Core.Models.Sectors;
    using RALVALOR.Core.Models.SpiritualUpgrades;
    using RALVALOR.Core.Persistence;
    using Zenject;

    public class TriggeredEventService : TriggeredMessageService<IEvent>, ITriggeredEventService
    {
        private readonly IEventService _eventService;

        [Inject]
        public TriggeredEventService(
            ISaveGamePersistenceStatusService saveGamePersistenceStatusService,
            IEventService eventService,
            IAgentService agentService,
            IBuildingService buildingService,
            ITheFireService theFireService,
            ISpiritualUpgradesService spiritualUpgradesService,
            INightHornService nightHornService,
            ISunlightService sunlightService,
            IDisasterService disasterService,
            IActService actService,
            ICaravanService caravanService,
            IInnerConflictService innerConflictService,
            ISectorExplorationService sectorExplorationService,
            IResourceClusterService resourceClusterService)
            : base(saveGamePersistenceStatusService, agentService, buildingService, theFireService, spiritualUpgradesService, nightHornService, sunlightService, disasterService, actService, caravanService, innerConflictService, sectorExplorationService, resourceClusterService)
        {
            _eventService = eventService;
        }

        /// <summary>
        /// The query is rebuilt on every read over the live Events values, so it reflects the
        /// current events. Reading it before EventService.Initialize fails because the events
        /// dictionary is still null.
        /// </summary>
        protected override IEnumerable<IEvent> Messages => _eventService.Events
            .Where(evt => evt.EventDefinition.Type == EventType.Triggered);

        protected override void ShowMessage(IEvent evt)
        {
            // Conditions are checked again before showing, and nothing happens when they fail.
            // ShowEvent looks the event up by id, calls ShownAgain on it and raises the service's
            // OnTriggered.
            if (evt.ConditionsFulfilled)
            {
                _eventService.ShowEvent(evt.EventDefinition.Id);
            }
        }
    }
}
