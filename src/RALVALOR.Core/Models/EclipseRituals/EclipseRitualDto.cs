/*
 * Serializable snapshot of the ritual's cycle counter, status, attendee ids and last performed
 * round; private fields marked SerializeField let Unity serialize them while the getters stay
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.EclipseRituals
{
    [Serializable]
    public class EclipseRitualDto : IDto
    {
        [SerializeField] private int cycleInTicks;
        [SerializeField] private EclipseRitualStatus status;
        [SerializeField] private List<int> attendees;
        [SerializeField] private int lastTickPerformed;

        /// <summary>
        /// Parameterless form for the deserializer, leaving fields at their defaults.
        /// </summary>
        public EclipseRitualDto()
        {
        }

        public EclipseRitualDto(int cycleInTicks, EclipseRitualStatus status, IEnumerable<Agent> attendees,
            int lastTickPerformed)
        {
            this.cycleInTicks = cycleInTicks;
            this.status = status;
            // Agents are stored by Id, so loading must resolve them again through the agent
            // service.
            this.attendees = attendees.Select(a => a.Id).ToList();
            this.lastTickPerformed = lastTickPerformed;
        }

        public int CycleInTicks => cycleInTicks;

        public EclipseRitualStatus Status => status;

        public List<int> Attendees => attendees;

        public int LastTickPerformed => lastTickPerformed;
    }
}
