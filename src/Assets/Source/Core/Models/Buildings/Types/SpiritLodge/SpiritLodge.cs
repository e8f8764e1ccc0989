/*
 * Building where auto-registered shaman workers carry out a ritual. Ritual, MedicineDistributions
 * and MedicineCollection are assigned from outside through setters. Initialize, Tick and
 * OnCanStartChangedAsObservable all dereference Ritual, so it must be set before any of them runs.
 * Tick advances the ritual only while the building is Active and the ritual is not Preparing. The
 * can-start observable combines worker behaviour changes, water level changes and ritual changes
 * into one change signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Buildings.SpiritLodge;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class SpiritLodge : Building, IRitualBuilding, IWorkersBuilding
    {
        public IRitual Ritual { get; set; }

        public IMedicineDistributions MedicineDistributions { get; set; }

        public IMedicineCollection MedicineCollection { get; set; }

        /// <summary>
        /// Each time the worker set changes, Switch drops the old agents' subscriptions and merges
        /// the current agents' behaviour-step streams. CombineLatest emits only after all three
        /// sources have emitted once. StartWith gives subscribers an immediate first signal.
        /// </summary>
        public IObservable<Unit> OnCanStartChangedAsObservable() => Observable
                                                                    .CombineLatest(
                                                                        Workers.OnChangedAsObservable().Select(_ => Workers.Registrants.Select(agent => agent.OnCurrentBehaviourStepChangedAsObservable()).Merge()).Switch(),
                                                                        Water.OnWaterLevelChangedAsObservable(),
                                                                        Ritual.OnChangedAsObservable(),
                                                                        (_, _, _) => Unit.Default
                                                                    )
                                                                    .StartWith(Unit.Default);

        public override BuildingType Type => BuildingType.SpiritLodge;

        public BehaviourType Behaviour => BehaviourType.SpiritLodge;

        public IRegistration<Agent> Workers { get; }

        /// <summary>
        /// Workers register automatically, unlike the opt-in beds of a Tent.
        /// </summary>
        public SpiritLodge() { Workers = new Registration<Agent>(RegistrationType.Shamans, autoRegister: true); }

        /// <summary>
        /// The ritual is ticked before the base building tick. An inactive lodge, or a ritual in
        /// Preparing, gets no ritual tick.
        /// </summary>
        public override void Tick(Tick tick)
        {
            if (Active && Ritual.Status != RitualStatus.Preparing)
            {
                Ritual.Tick(tick);
            }

            base.Tick(tick);
        }

        public override void Initialize(
            IBuildingBalancing balancing,
            BuildingModifiers modifiers,
            AllBuildingsModifiers allBuildingsModifiers,
            ModificationsContext modificationsContext
        )
        {
            // The ritual is initialized before the base building. The casts throw
            // InvalidCastException if the balancing or modifiers are not the spirit-lodge types.
            Ritual.Initialize(
                ((SpiritLodgeBalancing) balancing).Ritual,
                ((SpiritLodgeModifiers) modifiers).Ritual
            );

            base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);
        }

        /// <summary>
        /// Yields exactly one spot, the cell down-right of the center.
        /// </summary>
        public IEnumerable<Position> RitualPositions
        {
            get
            {
                yield return Center.DownRight;
            }
        }

        /// <summary>
        /// Only the base fields and worker ids are saved. Ritual and medicine state are not part of
        /// this snapshot.
        /// </summary>
        public SpiritLodgeDto ToDto() =>
            new SpiritLodgeDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids
            );
    }
}
