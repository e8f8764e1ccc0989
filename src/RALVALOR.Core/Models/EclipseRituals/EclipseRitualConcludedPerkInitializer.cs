/*
 * Grants the EclipseRitualConcluded perk through the perk service each time the eclipse ritual
 * service's current ritual reports that it has concluded. Initialize subscribes to that conclusion
 * stream and ties the subscription to the scene through AddToScene. OnLoaded repeats the
 * subscription after persistence loads.
 */
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public class EclipseRitualConcludedPerkInitializer : IInitializable, IPersistenceObserver
    {
        private const PerkType PerkToAdd = PerkType.EclipseRitualConcluded;
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(EclipseRitualConcludedPerkInitializer));
        private readonly IPerkService _perkService;

        private readonly IEclipseRitualService _eclipseRitualService;

        [Inject]
        public EclipseRitualConcludedPerkInitializer(IEclipseRitualService eclipseRitualService,
            IPerkService perkService)
        {
            _eclipseRitualService = eclipseRitualService;
            _perkService = perkService;
        }

        public void Initialize()
        {
            // EclipseRitual is read at call time, so each subscription follows whichever ritual
            // the service holds at that moment, and the event payload is ignored.
            _eclipseRitualService.EclipseRitual
                .OnRitualConcludedAsObservable()
                .Subscribe(_ =>
                {
                    Logger.LogInfo($"Eclipse ritual concluded, adding perk {PerkType.EclipseRitualConcluded}");
                    _perkService.Add(PerkToAdd);
                })
                .AddToScene();
        }

        /// <summary>
        /// Each call subscribes again without disposing any earlier subscription.
        /// </summary>
        public void OnLoaded() => Initialize();
    }
}
