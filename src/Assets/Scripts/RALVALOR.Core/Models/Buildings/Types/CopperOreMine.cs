/*
 * Copper ore mine with a worker registration and a local storage created for copper ore. It also
 * exposes a resource type and a ResourceCounter for resource counting. Its saved state is the
 * common building fields, the worker ids and the amount of ore in local storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class CopperOreMine : Building, IWorkersBuilding, IResourceCountingBuilding
    {
        public CopperOreMine()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
            // The storage is constructed for copper ore, the type that ToDto reads back.
            LocalStorage = new SingleTypeResourceStorage(ResourceType.CopperOre);
        }

        public override BuildingType Type => BuildingType.CopperOreMine;

        public BehaviourType Behaviour => BehaviourType.CopperOreMine;

        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public CopperOreMineDto ToDto()
        {
            return new CopperOreMineDto(Id, Center.ToDto(), QuadrantId, Active, PlacedAtTick, Workers.Ids,
                LocalStorage.Amount(ResourceType.CopperOre));
        }

        /// <summary>
        /// Fixed resource type for this building's counting, matching the type of its local
        /// storage.
        /// </summary>
        public ResourceType ResourceType => ResourceType.CopperOre;
        /// <summary>
        /// Not set by the building itself; it stays null until assigned from outside.
        /// </summary>
        public ResourceCounter ResourceCounter { get; set; }
    }

    [Serializable]
    public class CopperOreMineDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        [SerializeField] private float copperOre;

        public CopperOreMineDto()
        {
        }

        public CopperOreMineDto(int id, int[] center, QuadrantId quadrantId, bool active, int placedAtTick,
            IEnumerable<int> workers, float copperOre) : base(id, center, quadrantId, active, placedAtTick)
        {
            // Copies the worker ids into a list owned by the DTO.
            this.workers = workers.ToList();
            this.copperOre = copperOre;
        }

        public List<int> Workers => workers;
        public float CopperOre => copperOre;
    }
}
