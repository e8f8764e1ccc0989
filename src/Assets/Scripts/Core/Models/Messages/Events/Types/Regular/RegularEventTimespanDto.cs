/*
 * Serializable snapshot of a RegularEventTimespan: its scheduled absolute rounds, stored as a list
 * because ToDto turns the set into a list, and its creation round. Restoring turns the list back
 * into a set.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    [Serializable]
    public class RegularEventTimespanDto : IDto {
        [SerializeField] private List<int> scheduledEvents;
        [SerializeField] private int tickCreated;

        // needed for QuickSave
        public RegularEventTimespanDto() {
        }

        public RegularEventTimespanDto(List<int> scheduledEvents, int tickCreated) {
            this.scheduledEvents = scheduledEvents;
            this.tickCreated = tickCreated;
        }

        public List<int> ScheduledEvents => scheduledEvents;

        public int TickCreated => tickCreated;
    }
}
