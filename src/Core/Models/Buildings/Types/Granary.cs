/*
 * Models a granary staffed through a worker registration and run by the Granary behaviour, with a
 * food account exposed as a settable IHistoryResourceStorage. ToDto saves only the base building
 * fields and the worker ids. The account is therefore not part of the snapshot and must be
 * assigned separately.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class Granary : Building, IWorkersBuilding, IHasFoodAccountBuilding, IHasDescriptionBuilding
    {
        public Granary()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
        }

        public override BuildingType Type => BuildingType.Granary;
        /// <summary>
        /// Stays null until something assigns it, because the constructor does not create one.
        /// </summary>
        public IHistoryResourceStorage Account { get; set; }

        public BehaviourType Behaviour => BehaviourType.Granary;
        public IRegistration<Agent> Workers { get; }

        public GranaryDto ToDto()
        {
            return new GranaryDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids);
        }
    }

    [System.Serializable]
    public class GranaryDto : BuildingDto
    {
        [SerializeField] private List<int> workers;

        public GranaryDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            // Copies the ids into a new list that Unity's serializer can write through the
            // [SerializeField] field.
            this.workers = workers.ToList();
        }

        public GranaryDto()
        {
        }

        public List<int> Workers => workers;
    }
}
