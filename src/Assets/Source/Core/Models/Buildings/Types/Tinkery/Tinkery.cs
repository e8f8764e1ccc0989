/*
 * Workshop building with auto-registered workers and a center account assigned from outside. Its
 * snapshot saves only the base fields and worker ids, not the account.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class Tinkery : Building, IWorkersBuilding, IHasCenterAccount
    {
        public Tinkery() { Workers = new Registration<Agent>(RegistrationType.Workers, autoRegister: true); }

        public override BuildingType Type => BuildingType.Tinkery;

        public BehaviourType Behaviour => BehaviourType.Tinkery;

        public IRegistration<Agent> Workers { get; }

        /// <summary>
        /// Assigned from outside and not part of the saved snapshot.
        /// </summary>
        public IHistoryResourceStorage CenterAccount { get; set; }

        public TinkeryDto ToDto() =>
            new TinkeryDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids
            );
    }
}
