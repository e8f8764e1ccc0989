/*
 * Models a building that holds a current journey and two agent registrations: ordinary workers
 * driven by the ExplorerPlatform behaviour and explorers driven by the Journey behaviour. ToDto
 * turns it into a serializable ExplorerPlatformDto carrying the base building fields plus both
 * registrations' id lists. The current journey and the concluded journeys are not part of that
 * snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class ExplorerPlatform : Building, IJourneyBuilding, ISecondaryWorkersBuilding, IHasDescriptionBuilding
    {
        /// <summary>
        /// Starts as an empty list for each platform instance.
        /// </summary>
        public IList<IJourney> ConcludedJourneys { get; } = new List<IJourney>();

        public ExplorerPlatform()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
            SecondaryWorkers = new Registration<Agent>(RegistrationType.Explorers, false);
        }

        public override BuildingType Type => BuildingType.ExplorerPlatform;
        public IJourney Journey { get; set; }

        public BehaviourType Behaviour => BehaviourType.ExplorerPlatform;
        public IRegistration<Agent> Workers { get; }

        /// <summary>
        /// Reads Journey.Status, so a journey must be assigned before this is read. Destruction is
        /// refused only while the journey is Started or Ongoing; any other status allows it.
        /// </summary>
        public bool CanBeDestroyed => Journey.Status != JourneyStatus.Started &&
                                      Journey.Status != JourneyStatus.Ongoing;

        public ExplorerPlatformDto ToDto()
        {
            return new ExplorerPlatformDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                SecondaryWorkers.Ids);
        }

        public IRegistration<Agent> SecondaryWorkers { get; }
        public BehaviourType SecondaryBehaviour => BehaviourType.Journey;
    }

    [System.Serializable]
    public class ExplorerPlatformDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        public List<int> Workers => workers;

        [SerializeField] private List<int> secondaryWorkers;
        public List<int> SecondaryWorkers => secondaryWorkers;

        public ExplorerPlatformDto()
        {
        }

        public ExplorerPlatformDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            IEnumerable<int> secondaryWorkers) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            // ToList builds new lists, so later changes to the registrations do not alter a DTO
            // that has already been built.
            this.workers = workers.ToList();
            this.secondaryWorkers = secondaryWorkers.ToList();
        }
    }
}
