/*
 * Stockpile building with auto-registered workers, an externally assigned history account and a
 * medicine splitter. Deliveries from farms pass straight to the splitter, and the stockpile itself
 * keeps no amount for them. Its snapshot records only the base fields and worker ids.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class Stockpile : Building, IWorkersBuilding, IHasMaterialAccountBuilding, IHasMedicineAccountBuilding, IHasDescriptionBuilding
    {
        public Stockpile() { Workers = new Registration<Agent>(RegistrationType.Workers, autoRegister: true); }

        public override BuildingType Type => BuildingType.Stockpile;

        /// <summary>
        /// Readable only inside the class and assigned from outside. It must be set before
        /// DeliverFromFarm, which dereferences it.
        /// </summary>
        public MedicineSplitter MedicineSplitter { private get; set; }

        /// <summary>
        /// Forwards the resource type and amount unchanged to the splitter.
        /// </summary>
        public void DeliverFromFarm(ResourceType type, float amount) { MedicineSplitter.DeliverMedicine(type, amount); }

        public BehaviourType Behaviour => BehaviourType.Stockpile;

        public IRegistration<Agent> Workers { get; }

        public IHistoryResourceStorage Account { get; set; }
        
        public StockpileDto ToDto() =>
            new StockpileDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids
            );
    }
}
