/*
 * Farm building whose auto-registered workers use a local storage limited to yellow medicine. Its
 * snapshot saves the worker ids and the yellow medicine amount held there.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class YellowMedicineFarm : Building, IWorkersBuilding, IHasLocalStorage
    {
        public YellowMedicineFarm()
        {
            // The storage accepts only yellow medicine, which is the same type ToDto reads back.
            LocalStorage = new SingleTypeResourceStorage(ResourceType.YellowMedicine);
            Workers = new Registration<Agent>(RegistrationType.Workers, autoRegister: true);
        }

        public override BuildingType Type => BuildingType.YellowMedicineFarm;

        public BehaviourType Behaviour => BehaviourType.YellowMedicineFarm;

        public IRegistration<Agent> Workers { get; }

        public IResourceStorage LocalStorage { get; }

        public YellowMedicineFarmDto ToDto() =>
            new YellowMedicineFarmDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                LocalStorage.Amount(ResourceType.YellowMedicine)
            );
    }
}
