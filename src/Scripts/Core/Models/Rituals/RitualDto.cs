/*
 * Serializable snapshot of one quadrant's ritual, keyed by quadrant id for persistence. The
 * private fields are marked for Unity serialization, and read-only properties expose them.
 * Attendees are reduced to agent ids when the snapshot is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Rituals
{
    [Serializable]
    public class RitualDto : IDto<QuadrantId>
    {
        [UnityEngine.SerializeField]
        private QuadrantId quadrantId;

        [UnityEngine.SerializeField]
        private int cycleInTicks;

        [UnityEngine.SerializeField]
        private RitualStatus status;

        [UnityEngine.SerializeField]
        private MedicineType medicineType;

        [UnityEngine.SerializeField]
        private List<int> attendees;

        [UnityEngine.SerializeField]
        private int lastTickPerformed;

        /// <summary>
        /// Leaves every field at its default, so attendees stays null until the other constructor
        /// or deserialization sets it.
        /// </summary>
        public RitualDto()
        {
        }

        public RitualDto(
            QuadrantId quadrantId,
            int cycleInTicks,
            RitualStatus status,
            MedicineType medicineType,
            IEnumerable<Agents.Agent> attendees,
            int lastTickPerformed
        )
        {
            this.quadrantId = quadrantId;
            this.cycleInTicks = cycleInTicks;
            this.status = status;
            this.medicineType = medicineType;
            // Enumerates the agents once, at construction, and keeps only their ids. The service
            // maps these ids back to agents on load.
            this.attendees = attendees.Select(a => a.Id).ToList();
            this.lastTickPerformed = lastTickPerformed;
        }

        public QuadrantId Id => quadrantId;

        public int CycleInTicks => cycleInTicks;

        public RitualStatus Status => status;

        public MedicineType MedicineType => medicineType;

        /// <summary>
        /// Returns the stored list itself rather than a copy, so changes made by callers alter the
        /// snapshot.
        /// </summary>
        public List<int> Attendees => attendees;

        public int LastTickPerformed => lastTickPerformed;
    }
}
