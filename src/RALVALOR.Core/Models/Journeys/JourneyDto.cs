/*
 * Holds a serializable snapshot of one journey, stored by integer id through IDto<int>. The
 * private SerializeField fields hold the data, and the properties only read them. The full
 * constructor copies each sequence into a new list. The parameterless constructor leaves the
 * fields at their defaults so a serializer can fill them.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys
{
    [System.Serializable]
    public class JourneyDto : IDto<int>
    {
        public JourneyDto(int id, int journeyBuildingId, IEnumerable<int> archivedExplorers, JourneyStatus status,
            bool isConcluded, IEnumerable<int> stepTicksIncludingStart, float travelTimeToNextSectorMultiplier,
            int returnedAtStep, JourneyDestination destination, JourneyInventoryDto inventory, 
            IEnumerable<JourneyEventDto> events, JourneyStatsChangesDto finishedReachedHomeStatsChanges, int journeyNumber)
        {
            this.id = id;
            this.journeyBuildingId = journeyBuildingId;
            // ToList copies the caller's sequence, so later changes to it do not reach the DTO. A
            // null argument throws here.
            this.archivedExplorers = archivedExplorers.ToList();
            this.status = status;
            this.isConcluded = isConcluded;
            this.travelTimeToNextSectorMultiplier = travelTimeToNextSectorMultiplier;
            this.returnedAtStep = returnedAtStep;
            this.stepTicksIncludingStart = stepTicksIncludingStart.ToList();
            this.destination = destination;
            this.inventory = inventory;
            this.events = events.ToList();
            // The flag is stored next to the object so that, after loading, the
            // FinishedReachedHomeStatsChanges getter returns null whenever none was given,
            // whatever the stored field then holds.
            this.hasFinishedReachedHomeStatsChanges = finishedReachedHomeStatsChanges != null;
            this.finishedReachedHomeStatsChanges = finishedReachedHomeStatsChanges;
            this.journeyNumber = journeyNumber;
        }
        
        /// <summary>
        /// The lists stay null here until filled, and travelTimeToNextSectorMultiplier starts at 1
        /// from its initializer.
        /// </summary>
        public JourneyDto() {}
        
        public int Id => id;

        public int JourneyBuildingId => journeyBuildingId;

        /// <summary>
        /// The stored list itself is returned, not a copy, so callers that modify it change the
        /// DTO.
        /// </summary>
        public List<int> ArchivedExplorers => archivedExplorers;

        public JourneyStatus Status => status;
        
        public bool IsConcluded => isConcluded;

        public float TravelTimeToNextSectorMultiplier => travelTimeToNextSectorMultiplier;

        public int ReturnedAtStep => returnedAtStep;

        public List<int> StepTicksIncludingStart => stepTicksIncludingStart;

        public JourneyDestination Destination => destination;

        public JourneyInventoryDto Inventory => inventory;
        
        public List<JourneyEventDto> Events => events;
        
        public JourneyStatsChangesDto FinishedReachedHomeStatsChanges => hasFinishedReachedHomeStatsChanges ? finishedReachedHomeStatsChanges : null;

        public int JourneyNumber => journeyNumber;
        
        [SerializeField] private int id;
        [SerializeField] private int journeyBuildingId;
        [SerializeField] private List<int> archivedExplorers;
        [SerializeField] private JourneyStatus status;
        [SerializeField] private bool isConcluded;
        /// <summary>
        /// The initializer gives 1 to DTOs built without arguments. The full constructor always
        /// overwrites it.
        /// </summary>
        [SerializeField] private float travelTimeToNextSectorMultiplier = 1;
        [SerializeField] private int returnedAtStep;
        [SerializeField] private List<int> stepTicksIncludingStart;
        [SerializeField] private JourneyDestination destination;
        [SerializeField] private JourneyInventoryDto inventory;
        [SerializeField] private List<JourneyEventDto> events;
        [SerializeField] private bool hasFinishedReachedHomeStatsChanges;
        [SerializeField] private JourneyStatsChangesDto finishedReachedHomeStatsChanges;
        [SerializeField] private int journeyNumber;
    }
}
