/*
 * Owns the live ritual: Initialize creates a fresh one and subscribes it to the central influence
 * balance, StartEclipseRitual starts it and charges its cost, and Save or Load move it through the
 * repository. Load swaps in a new instance rebuilt from the DTO, rejoins its attendees and
 * subscribes that instance too.
 */
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using Zenject;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public class EclipseRitualService : IEclipseRitualService, IInitializable, IPersistenceService
    {
        private readonly IRitualRepository _repository;

        private readonly IAgentService _agentService;

        private readonly IResourceAccountService _resourceAccountService;

        private EclipseRitual _eclipseRitual;

        [Inject]
        public EclipseRitualService(
            IRitualRepository repository,
            IAgentService agentService,
            IResourceAccountService resourceAccountService
        )
        {
            _repository = repository;
            _agentService = agentService;
            _resourceAccountService = resourceAccountService;
        }

        public IEclipseRitual EclipseRitual => _eclipseRitual;

        public void Initialize()
        {
            _eclipseRitual = new EclipseRitual();

            InitializeDependencies();
        }

        public void StartEclipseRitual()
        {
            if (_eclipseRitual.CanStartRitual)
            {
                var costs = _eclipseRitual.CostsInInfluence;

                // Start runs before the charge, since it re-checks CanStartRitual against the
                // influence balance that the removal lowers.
                _eclipseRitual.Start();
                _resourceAccountService.Center.Remove(ResourceType.Influence, costs);
            }
            else
            {
                Logger.LogWarning("Can not start eclipse ritual");
            }
        }

        public bool CanStartRitual => _eclipseRitual.CanStartRitual;

        public void Save()
        {
            _repository.Save(_eclipseRitual.ToDto());
        }

        public void Load()
        {
            var found = _repository.FindOne();
            if (found.IsEmpty)
            {
                // With nothing saved, the ritual created in Initialize stays in use.
                return;
            }

            var eclipseRitualDto = found.Value;

            _eclipseRitual = new EclipseRitual(
                eclipseRitualDto.CycleInTicks,
                eclipseRitualDto.Status,
                eclipseRitualDto.LastTickPerformed
            );

            // Each saved id must resolve to an agent, and a repeated id would make Join throw.
            eclipseRitualDto.Attendees
                .Select(id => _agentService.FindById(id).Value)
                .ForEach(_eclipseRitual.Join);

            // The rebuilt instance has no influence subscription yet, so without this its balance
            // would stay 0.
            InitializeDependencies();
        }

        private void InitializeDependencies()
        {
            _eclipseRitual.InitializeDependencies(_resourceAccountService.Center
                    .OnChangedAsObservable(ResourceType.Influence))
                .AddToScene();
        }

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(EclipseRitualService));
    }
}
