/*
 * Quarry building whose auto-registered workers use a private resource storage created with the
 * building. It reports Stone as its counted resource through a counter assigned from outside. Its
 * snapshot saves the worker ids and only the stone amount held in local storage.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class StonePit : Building, IWorkersBuilding, IHasLocalStorage, IResourceCountingBuilding
    {
        public StonePit()
        {
            Workers = new Registration<Agent>(RegistrationType.Workers, autoRegister: true);
            // Each pit gets its own storage, but ToDto reads only the Stone amount from it.
            LocalStorage = new ResourceStorage();
        }

        public override BuildingType Type => BuildingType.StonePit;

        public BehaviourType Behaviour => BehaviourType.StonePit;

        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public StonePitDto ToDto() =>
            new StonePitDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.Stone)
            );

        /// <summary>
        /// Fixed to Stone for every pit.
        /// </summary>
        public ResourceType ResourceType => ResourceType.Stone;
        public ResourceCounter ResourceCounter { get; set; }
    }
}
