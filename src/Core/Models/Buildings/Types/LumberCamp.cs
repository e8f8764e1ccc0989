/*
 * Models a lumber camp staffed through a worker registration and run by the LumberCamp behaviour,
 * with a building area and three single-type storages: Wood in LocalStorage, and LogOfWood in both
 * LogStorage and Saw. ToDto records the base fields, the worker ids and each storage's amount
 * under the type that storage was created for. The area is not part of the DTO.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class LumberCamp : Building, IWorkersBuilding, IHasLocalStorage, IHasBuildingArea
    {
        public LumberCamp()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, true);
            LocalStorage = new SingleTypeResourceStorage(ResourceType.Wood);
            LogStorage = new SingleTypeResourceStorage(ResourceType.LogOfWood);
            Saw = new SingleTypeResourceStorage(ResourceType.LogOfWood);
            // Receives this camp while the constructor is still running. Because it is created
            // after the registration and the storages, those are already assigned if the area
            // reads them.
            Area = new BuildingArea(this);
        }

        public override BuildingType Type => BuildingType.LumberCamp;

        public BehaviourType Behaviour => BehaviourType.LumberCamp;
        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public IResourceStorage LogStorage { get; }

        /// <summary>
        /// Holds logs of wood like LogStorage does, but as its own storage, so ToDto saves its
        /// amount separately in sawLogOfWood.
        /// </summary>
        public IResourceStorage Saw { get; }

        public IBuildingArea Area { get; }

        public LumberCampDto ToDto()
        {
            return new LumberCampDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.Wood),
                LogStorage.Amount(ResourceType.LogOfWood),
                Saw.Amount(ResourceType.LogOfWood));
        }
    }

    [System.Serializable]
    public class LumberCampDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        public List<int> Workers => workers;

        [SerializeField] private float localStorageWood;
        public float LocalStorageWood => localStorageWood;

        [SerializeField] private float logStorageLogOfWood;
        public float LogStorageLogOfWood => logStorageLogOfWood;

        [SerializeField] private float sawLogOfWood;
        public float SawLogOfWood => sawLogOfWood;

        public LumberCampDto()
        {
        }

        public LumberCampDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float localStorageWood,
            float logStorageLogOfWood,
            float sawLogOfWood) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            // Copies the ids into a new list so the DTO keeps a snapshot. Storage amounts are
            // plain floats; for example, 30 wood is saved as 30.
            this.workers = workers.ToList();
            this.localStorageWood = localStorageWood;
            this.logStorageLogOfWood = logStorageLogOfWood;
            this.sawLogOfWood = sawLogOfWood;
        }
    }
}
