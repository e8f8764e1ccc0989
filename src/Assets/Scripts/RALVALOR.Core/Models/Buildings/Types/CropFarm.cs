/*
 * Crop farm with workers, a local storage created for food, and a building area. The area is built
 * from the farm instance itself, so it is bound to this building from construction. The saved
 * state holds the common building fields, the worker ids and the amount of food in local storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class CropFarm : Building, IWorkersBuilding, IHasBuildingArea, IHasLocalStorage
    {
        public CropFarm()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
            LocalStorage = new SingleTypeResourceStorage(ResourceType.Food);
            // Passing this during construction ties the area to this farm; the area receives the
            // farm before the constructor has finished.
            Area = new BuildingArea(this);
        }

        public override BuildingType Type => BuildingType.CropFarm;

        public BehaviourType Behaviour => BehaviourType.CropFarm;

        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public IBuildingArea Area { get; }

        public CropFarmDto ToDto()
        {
            // Only the food amount is saved from the storage; the area is not part of the DTO.
            return new CropFarmDto(Id, Center.ToDto(), QuadrantId, Active, PlacedAtTick, Workers.Ids,
                LocalStorage.Amount(ResourceType.Food));
        }
    }

    [Serializable]
    public class CropFarmDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        [SerializeField] private float localStorageFood;

        public CropFarmDto(int id, int[] center, QuadrantId quadrantId, bool active, int placedAtTick,
            IEnumerable<int> workers, float localStorageFood) : base(id, center, quadrantId, active, placedAtTick)
        {
            // Copies the worker ids into the DTO's own list.
            this.workers = workers.ToList();
            this.localStorageFood = localStorageFood;
        }

        public CropFarmDto()
        {
        }

        public List<int> Workers => workers;
        public float LocalStorageFood => localStorageFood;
    }
}
