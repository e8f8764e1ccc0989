/*
 * Serializable record of the event ids scheduled for one tick, using that tick as the record id.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RALVALOR.Core.Models.Messages.Events.Definitions;
    using RALVALOR.Core.Persistence;
    using UnityEngine;
    using Zenject;

    [Serializable]
    public class ScheduledEventsDto : IDto<int>
    {
        [SerializeField]
        private int id;

        [SerializeField]
        private List<EventId> eventsToShow;

        public ScheduledEventsDto()
        {
        }

        public ScheduledEventsDto(int scheduledTick, IList<EventId> eventsToShow)
        {
            id = scheduledTick;
            // ToList copies the caller's list, so later changes to it do not reach this record. On
            // a default-constructed instance both fields stay unset until deserialization fills
            // them.
            this.eventsToShow = eventsToShow.ToList();
        }

        public int Id => id;

        public IList<EventId> EventsToShow => eventsToShow;
    }
}
