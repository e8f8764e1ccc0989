/*
 * Models a farm that keeps its green medicine output in a single-type local storage and is staffed
 * through a worker registration run by the GreenMedicineFarm behaviour. ToDto captures the base
 * building fields, the worker ids and the stored amount. It reads that amount with the same
 * ResourceType the storage was created for.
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
    public class GreenMedicineFarm : Building, IWorkersBuilding, IHasLocalStorage
    {
        public GreenMedicineFarm()
        {
            // The storage is created for GreenMedicine, the same type ToDto later reads back with
            // Amount.
            LocalStorage = new SingleTypeResourceStorage(ResourceType.GreenMedicine);
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
        }

        public override BuildingType Type => BuildingType.GreenMedicineFarm;

        public BehaviourType Behaviour => BehaviourType.GreenMedicineFarm;
        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public GreenMedicineFarmDto ToDto()
        {
            return new GreenMedicineFarmDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.GreenMedicine));
        }
    }

    [System.Serializable]
    public class GreenMedicineFarmDto : BuildingDto
    {
        [SerializeField] private List<int> workers;

        /// <summary>
        /// Holds the stored amount as a float; for example, a storage holding 12.5 green medicine
        /// saves 12.5 here.
        /// </summary>
        [SerializeField] private float greenMedicine;

        public GreenMedicineFarmDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float greenMedicine) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            this.greenMedicine = greenMedicine;
            this.workers = workers.ToList();
        }

        /// <summary>
        /// Left empty so a serializer can create the object and fill the private fields directly.
        /// </summary>
        public GreenMedicineFarmDto()
        {
        }

        public List<int> Workers => workers;
        public float GreenMedicine => greenMedicine;
    }
}
