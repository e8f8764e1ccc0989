/*
 * Models a hunting building whose behaviour is picked by a flag: HuntersHall_KillLocustHives when
 * ShouldKillLocustHives is true, otherwise HuntersHall_HuntingAnimals. Changing the flag raises
 * OnShouldKillLocustHivesChanged so listeners can react to the switch. The building holds three
 * single-type storages: food in LocalStorage, and meat in both MeatStorage and Butchery. ToDto
 * records each of these amounts together with the worker ids and the flag.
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
    public class HuntersHall : Building, IWorkersBuilding, IHasLocalStorage, IShouldKillLocustHivesBuilding
    {
        /// <summary>
        /// Backing field for ShouldKillLocustHives; it starts false, so a new hall hunts animals.
        /// </summary>
        private bool _shouldKillLocustHives;

        public override BuildingType Type => BuildingType.HuntersHall;

        /// <summary>
        /// Re-evaluated on every read, so it follows the flag with no extra update step.
        /// </summary>
        public BehaviourType Behaviour =>
            ShouldKillLocustHives ? BehaviourType.HuntersHall_KillLocustHives : BehaviourType.HuntersHall_HuntingAnimals;

        public IRegistration<Agent> Workers { get; } =
            new Registration<Agent>(RegistrationType.Workers, true);

        public event ShouldKillLocustHivesChangedHandler OnShouldKillLocustHivesChanged;

        public bool ShouldKillLocustHives
        {
            get => _shouldKillLocustHives;
            set
            {
                // Assigning the current value does nothing, so setting true twice raises the event
                // only once, on the first change.
                if (value == _shouldKillLocustHives) return;

                _shouldKillLocustHives = value;
                // The field is updated before the event fires, so handlers that read
                // ShouldKillLocustHives see the new value. With no subscribers, nothing is
                // invoked.
                OnShouldKillLocustHivesChanged?.Invoke(value);
            }
        }

        public IResourceStorage LocalStorage { get; } =
            new SingleTypeResourceStorage(ResourceType.Food);

        public IResourceStorage MeatStorage { get; } =
            new SingleTypeResourceStorage(ResourceType.Meat);

        /// <summary>
        /// Kept separate from MeatStorage even though it holds the same resource type, so the two
        /// meat amounts are saved as distinct DTO fields.
        /// </summary>
        public IResourceStorage Butchery { get; } =
            new SingleTypeResourceStorage(ResourceType.Meat);

        public HuntersHallDto ToDto()
        {
            return new HuntersHallDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.Food),
                MeatStorage.Amount(ResourceType.Meat),
                Butchery.Amount(ResourceType.Meat),
                ShouldKillLocustHives);
        }
    }

    [System.Serializable]
    public class HuntersHallDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        public List<int> Workers => workers;

        [SerializeField] private float localStorageFood;
        public float LocalStorageFood => localStorageFood;

        [SerializeField] private float meatStorageMeat;
        public float MeatStorageMeat => meatStorageMeat;

        [SerializeField] private float butcheryMeat;
        public float ButcheryMeat => butcheryMeat;

        [SerializeField] private bool shouldKillLocustHives;
        public bool ShouldKillLocustHives => shouldKillLocustHives;

        public HuntersHallDto()
        {
        }

        public HuntersHallDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float localStorageFood,
            float meatStorageMeat,
            float butcheryMeat,
            bool shouldKillLocustHives) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            this.workers = workers.ToList();
            this.localStorageFood = localStorageFood;
            this.meatStorageMeat = meatStorageMeat;
            this.butcheryMeat = butcheryMeat;
            this.shouldKillLocustHives = shouldKillLocustHives;
        }
    }
}
