/*
 * Runs an excavation building that turns worker progress into relics and, when modifiers allow,
 * also produces medicine and copper. AddProgress builds up progress toward a maximum of 1. Each
 * time the maximum is reached, relics are produced into the Account and the overflow carries over.
 * When the caller asks, the same progress also feeds two per-percent counters that add medicine
 * and copper to LocalStorage. Initialize must run before AddProgress, because the balancing and
 * modifiers it caches are read there. ToDto copies progress and both counters into ExcavationDto
 * so partial amounts survive a save.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    using ExcavationBalancings = Balancings.Buildings.Excavation;

    public class Excavation : Building, IWorkersBuilding, IHasAccount, IHasProgress, IHasLocalStorage
    {
        private ExcavationBalancings.ExcavationBalancing _balancing;
        private ExcavationBalancings.ExcavationModifiers _modifiers;

        public override BuildingType Type => BuildingType.Excavation;

        public BehaviourType Behaviour => BehaviourType.Excavation;

        public IRegistration<Agent> Workers { get; } =
            new Registration<Agent>(RegistrationType.Workers, true);

        public IHistoryResourceStorage Account { get; set; }

        public event ProgressChangedHandler OnProgressChanged;

        public float Progress { get; private set; }
        public float MaxProgress { get; } = 1f;

        public Excavation()
        {
            LocalStorage = new ResourceStorage();
        }

        public override void Initialize(
            Balancings.Buildings.IBuildingBalancing balancing,
            Balancings.Buildings.BuildingModifiers modifiers,
            Balancings.Buildings.AllBuildingsModifiers allBuildingsModifiers,
            Modifications.ModificationsContext modificationsContext)
        {
            base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);
            // These casts throw InvalidCastException if the values passed in are not the
            // excavation kinds. The cached values supply the relics per excavation and the
            // per-percent production rates.
            _balancing = (ExcavationBalancings.ExcavationBalancing)balancing;
            _modifiers = (ExcavationBalancings.ExcavationModifiers)modifiers;
        }

        /// <summary>
        /// Returns true only on the call that completes an excavation. Example: Progress 0.9 plus
        /// 0.3 gives 1.2, which reaches MaxProgress, so Progress becomes 0.2, one relic batch is
        /// produced and true is returned.
        /// </summary>
        public bool AddProgress(float progress, bool updatesResourceProductionModifiers)
        {
            // Handlers run before Progress is updated, so reading Progress inside them gives the
            // value from before this call.
            OnProgressChanged?.Invoke();
            Progress += progress;

            if (updatesResourceProductionModifiers)
            {
                UpdateResourceProductionModifiers(progress);
            }

            if (Progress < MaxProgress) return false;

            var overflowProgress = Progress - MaxProgress;
            Progress = overflowProgress;
            GiveRelic();

            return true;
        }

        public ResourceType OutcomeResourceType => ResourceType.Relic;

        private void GiveRelic()
        {
            // Account is assigned from outside and must be set before the first completed
            // excavation, since it is dereferenced here.
            Account.Produce(ResourceType.Relic, _balancing.Task.RelicsPerExcavation);
        }

        #region Resource Production Modifiers

        /// <summary>
        /// The public setters allow these counters to be restored from saved data. They are read
        /// only inside this class and in ToDto.
        /// </summary>
        public float MedicineProductionProgress { private get; set; }
        public float CopperProductionProgress { private get; set; }

        private void UpdateResourceProductionModifiers(float progress)
        {
            UpdateMedicineProduction(progress);
            UpdateCopperProduction(progress);
        }

        private void UpdateMedicineProduction(float progress)
        {
            // Medicine
            var medicinePerPercentProgress = _modifiers.MedicineProducedPerPercentProgress;
            // A zero or negative rate returns before adding anything, so no progress is banked
            // while this output is off.
            if (medicinePerPercentProgress <= 0f) return;

            // Progress is a fraction of MaxProgress, so multiplying by 100 turns it into
            // percentage points.
            MedicineProductionProgress += progress * 100;

            if (!(MedicineProductionProgress >= 1f)) return;

            // Example: a counter of 0.8 plus progress 0.025 gives 3.3, so three whole percentages
            // are paid out and 0.3 is kept for the next call.
            var overflowProgress = MedicineProductionProgress % 1;
            var excavatedPercentages = (int)MedicineProductionProgress;
            MedicineProductionProgress = overflowProgress;

            // Every enabled medicine type receives the full amount, not a share of it.
            Enums.GetValues<MedicineType>().Where(
                medicineType =>
                    medicineType.IsEnabled()).ForEach(
                medicineType =>
                {
                    var medicineResource = medicineType.ToResourceType();
                    LocalStorage.Add(medicineResource, medicinePerPercentProgress * excavatedPercentages);
                });
        }

        private void UpdateCopperProduction(float progress)
        {
            // Copper
            var copperPerPercentProgress = _modifiers.CopperProducedPerPercentProgress;
            if (copperPerPercentProgress <= 0f) return;

            // Copper uses the same whole-percent payout scheme as medicine, but for a single
            // resource.
            CopperProductionProgress += progress * 100;

            if (CopperProductionProgress < 1f)
                return;

            var overflowProgress = CopperProductionProgress % 1;
            var excavatedPercentages = (int)CopperProductionProgress;
            CopperProductionProgress = overflowProgress;

            LocalStorage.Add(ResourceType.Copper, copperPerPercentProgress * excavatedPercentages);
        }

        #endregion

        /// <summary>
        /// The counters are saved so fractions of a percent are not lost across a save and load.
        /// </summary>
        public ExcavationDto ToDto()
        {
            return new ExcavationDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                Progress,
                MedicineProductionProgress,
                CopperProductionProgress);
        }

        public IResourceStorage LocalStorage { get; }
    }

    [System.Serializable]
    public class ExcavationDto : BuildingDto
    {
        /// <summary>
        /// The fields are private and serialized by Unity, with read-only properties for outside
        /// access.
        /// </summary>
        [SerializeField] private List<int> workers;
        public List<int> Workers => workers;

        [SerializeField] private float progress;
        public float Progress => progress;

        /* Version 0.36.1 */
        [Persistence.Versioning.IntroducedIn(Persistence.Versioning.VersionNumber.v0_36_1)]
        [SerializeField] private float medicineProductionProgress;
        public float MedicineProductionProgress => medicineProductionProgress;

        /* Version 0.38.7 */
        [Persistence.Versioning.IntroducedIn(Persistence.Versioning.VersionNumber.v0_38_7)]
        [SerializeField] private float copperProductionProgress;
        public float CopperProductionProgress => copperProductionProgress;

        /// <summary>
        /// The parameterless constructor lets the deserializer create the object and fill its
        /// fields afterwards.
        /// </summary>
        public ExcavationDto()
        {
        }

        public ExcavationDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float progress,
            float medicineProductionProgress,
            float copperProductionProgress) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            // ToList copies the ids, so later changes to the registration do not alter this
            // snapshot.
            this.workers = workers.ToList();
            this.progress = progress;
            this.medicineProductionProgress = medicineProductionProgress;
            this.copperProductionProgress = copperProductionProgress;
        }
    }
}
