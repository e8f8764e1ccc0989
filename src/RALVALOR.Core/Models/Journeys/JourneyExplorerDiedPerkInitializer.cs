/*
 * Grants the LostOnAJourney perk each time the journey service reports that an explorer died.
 * Zenject calls Initialize after injection. AddToScene ties the subscription to the scene.
 */
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Journeys
{
    public class JourneyExplorerDiedPerkInitializer : IInitializable
    {
        private readonly IJourneyService _journeyService;
        private readonly IPerkService _perkService;

        [Inject]
        public JourneyExplorerDiedPerkInitializer(IJourneyService journeyService, IPerkService perkService)
        {
            _journeyService = journeyService;
            _perkService = perkService;
        }

        public void Initialize()
        {
            // The event payload is ignored, and every reported death adds the perk again.
            _journeyService.OnJourneyExplorerDiedAsObservable()
                .Subscribe(_ => { _perkService.Add(PerkType.LostOnAJourney); })
                .AddToScene();
        }
    }
}
