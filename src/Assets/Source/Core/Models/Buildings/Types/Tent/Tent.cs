/*
 * Tent whose beds form a registration of sleeping agents that is not filled automatically. The
 * tent counts as actually active while at least one bed is taken. Each tick it releases any
 * sleeper whose position is no longer inside the tent. Destroying it releases every sleeper first.
 * Released agents are unregistered and shown again.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class Tent : Building, IBedsBuilding
    {
        public Tent() { Beds = new Registration<Agent>(RegistrationType.SleepingTribeMembers, autoRegister: false); }

        public override BuildingType Type => BuildingType.Tent;

        public IRegistration<Agent> Beds { get; }

        /// <summary>
        /// Maps each change of the bed registration to "occupied" and emits only when that flag
        /// flips.
        /// </summary>
        public override IObservable<bool> IsActuallyActive => Beds.OnChangedAsObservable()
                                                                  .Select((IRegistration<Agent> beds) => beds.Count > 0)
                                                                  .DistinctUntilChanged();

        /// <summary>
        /// The base tick runs first, then beds of sleepers who have left are freed.
        /// </summary>
        public override void Tick(Tick tick)
        {
            base.Tick(tick);
            FreeEmptyBeds();
        }

        public override void Destroy()
        {
            // Every sleeper is released and made visible before the base building is destroyed.
            Beds.Registrants.ForEach(RemoveAgentFromBed);
            base.Destroy();
        }

        /// <summary>
        /// With no sleepers there is nothing to check, so the method returns at once.
        /// </summary>
        private void FreeEmptyBeds()
        {
            if (Beds.Count == 0)
            {
                return;
            }

            foreach (Agent sleeper in Beds.Registrants)
            {
                if (!Contains(sleeper.CurrentPosition))
                {
                    RemoveAgentFromBed(sleeper);
                }
            }
        }

        /// <summary>
        /// Unregisters the agent first, then shows it so it becomes visible again.
        /// </summary>
        private void RemoveAgentFromBed(Agent agent)
        {
            Beds.Unregister(agent);
            agent.Visibility.Show();
        }

        public TentDto ToDto() =>
            new TentDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Beds.Ids
            );
    }
}
