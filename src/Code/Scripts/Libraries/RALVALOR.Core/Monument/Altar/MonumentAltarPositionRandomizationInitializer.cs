/*
 * Reshuffles the altar's agent spots after monument creation. It does this on each sacrificed
 * victim and on each progress change of the Relic district.
 */
using Zenject;
using UniRx;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Sacrificing;

namespace RALVALOR.Core.Models.Monument.Altar
{
    public class MonumentAltarPositionRandomizationInitializer : IInitializable
    {
        private readonly IMonumentService _monumentService;

        [Inject]
        public MonumentAltarPositionRandomizationInitializer(IMonumentService monumentService)
        {
            _monumentService = monumentService;
        }

        public void Initialize()
        {
            _monumentService.OnMonumentCreatedAsObservable()
                            .Subscribe(_ => OnMonumentCreated())
                            .AddToScene();
        }

        private void OnMonumentCreated()
        {
            var monument = _monumentService.Monument.Value;

            monument.Sacrifice.OnVictimSacrificedAsObservable()
                               .Subscribe(_ => monument.Altar.RandomizeAgentPositions())
                               .AddToScene();
            // Skip(1) drops the first progress value, so only the changes after it trigger a
            // reshuffle.
            monument.Districts
                    .Get(MonumentDistrictType.Relic)
                    .OnProgressChangedAsObservable()
                    .Skip(1)
                    .Subscribe(_ => monument.Altar.RandomizeAgentPositions())
                    .AddToScene();
        }
    }
}
