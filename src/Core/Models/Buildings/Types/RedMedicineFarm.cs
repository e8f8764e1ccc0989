/*
 * Models a farm that keeps red medicine in a single-type local storage and is staffed through a
 * worker registration run by the RedMedicineFarm behaviour. ToDto records the base building
 * fields, the worker ids and the stored red medicine amount in a RedMedicineFarmDto.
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
    public class RedMedicineFarm : Building, IWorkersBuilding, IHasLocalStorage
    {
        public RedMedicineFarm()
        {
            // Created for RedMedicine, the same type ToDto passes to Amount when saving.
            LocalStorage = new SingleTypeResourceStorage(ResourceType.RedMedicine);
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
        }

        public override BuildingType Type => BuildingType.RedMedicineFarm;

        public BehaviourType Behaviour => BehaviourType.RedMedicineFarm;
        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public RedMedicineFarmDto ToDto()
        {
            return new RedMedicineFarmDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.RedMedicine));
        }
    }

    [System.Serializable]
    public class RedMedicineFarmDto : BuildingDto
    {
        [SerializeField] private List<int> workers;

        /// <summary>
        /// Holds the stored amount as a float; a farm holding 4 red medicine saves 4 here.
        /// </summary>
        [SerializeField] private float redMedicine;

        public RedMedicineFarmDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float redMedicine) : base(id,
            center, quadrantId, active, placedAtTick)
        {
            this.redMedicine = redMedicine;
            this.workers = workers.ToList();
        }

        /// <summary>
        /// Leaves workers null and redMedicine at 0 until a serializer fills the fields.
        /// </summary>
        public RedMedicineFarmDto()
        {
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the DTO.
        /// </summary>
        public List<int> Workers => workers;
        public float RedMedicine => redMedicine;
    }
}
