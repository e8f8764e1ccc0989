/*
 * Keeps one ritual per map quadrant and connects them to persistence. Initialize builds a fresh
 * ritual for every quadrant of the map shape. Load overwrites entries from saved snapshots,
 * restoring the cycle, status, medicine, last performed tick and attendees. Both paths give each
 * ritual lambdas for the enabled tree types and the quadrant's spirit lodge, so the ritual reads
 * current state on each call. Save clears the repository and then writes a snapshot of every
 * ritual.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Rituals
{
    public class RitualService : IRitualService, IInitializable, IPersistenceService
    {
        private readonly IRitualRepository _repository;
        private readonly IMedicineDistributionService _medicineDistributionService;
        private readonly IAgentService _agentService;
        private readonly IMapShapeService _mapShapeService;
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;
        private readonly IBuildingService _buildingService;

        private readonly IDictionary<QuadrantId, Ritual> _rituals = new Dictionary<QuadrantId, Ritual>();

        [Inject]
        public RitualService(
            IRitualRepository repository,
            IMedicineDistributionService medicineDistributionService,
            IAgentService agentService,
            IMapShapeService mapShapeService,
            ISpiritualUpgradesService spiritualUpgradesService,
            IBuildingService buildingService
        )
        {
            _repository = repository;
            _medicineDistributionService = medicineDistributionService;
            _agentService = agentService;
            _mapShapeService = mapShapeService;
            _spiritualUpgradesService = spiritualUpgradesService;
            _buildingService = buildingService;
        }

        public IRitual Get(QuadrantId quadrantId)
        {
            // The dictionary indexer throws KeyNotFoundException for a quadrant that has no
            // ritual, for example before Initialize or Load has filled the dictionary.
            return _rituals[quadrantId];
        }

        public void Initialize()
        {
            foreach (var quadrant in _mapShapeService.Shape.Quadrants)
            {
                // The lodge lambda captures the loop variable; C# foreach gives each iteration a
                // fresh variable, so each ritual looks up its own quadrant's lodge. FirstOrDefault
                // yields null when that quadrant has no lodge.
                _rituals[quadrant] =
                    new Ritual(
                        quadrant,
                        _medicineDistributionService.GetDistributions(quadrant),
                        () => _spiritualUpgradesService.EnabledTreeTypes,
                        () => _buildingService
                            .GetBuildingsOfType<SpiritLodge>()
                            .FirstOrDefault(spiritLodge => spiritLodge.QuadrantId == quadrant)
                    );
            }
        }

        public void Save()
        {
            // Clearing first means the repository ends up holding exactly the current snapshots,
            // with nothing left over from an earlier save.
            _repository.RemoveAll();
            _rituals.Values.ForEach(ritual => _repository.Save(ritual.ToDto()));
        }

        public void Load()
        {
            // Only quadrants found in the saved data are replaced; any other quadrant keeps
            // whatever ritual the dictionary already held.
            _repository.FindAll().ForEach(
                dto =>
                {
                    var quadrant = dto.Id;
                    var ritual = new Ritual(
                        quadrant,
                        _medicineDistributionService.GetDistributions(quadrant),
                        dto.CycleInTicks,
                        dto.Status,
                        dto.MedicineType,
                        () => _spiritualUpgradesService.EnabledTreeTypes,
                        () => _buildingService
                            .GetBuildingsOfType<SpiritLodge>()
                            .FirstOrDefault(spiritLodge => spiritLodge.QuadrantId == quadrant),
                        dto.LastTickPerformed
                    );

                    // Resolves each stored agent id through the agent service and rejoins the
                    // agents in their saved order.
                    dto.Attendees
                        .Select(id => _agentService.FindById(id).Value)
                        .ForEach(ritual.Join);

                    _rituals[quadrant] = ritual;
                }
            );
        }
    }
}
