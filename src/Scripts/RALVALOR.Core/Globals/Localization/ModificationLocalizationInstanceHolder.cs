/*
 * Copies the Zenject-injected perk and journey services into static fields on Initialize, so that
 * static code can reach them, and nulls them again on Dispose.
 */
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Perks.Services;

namespace RALVALOR.Core.Localization
{
    public class ModificationLocalizationInstanceHolder : Zenject.IInitializable, System.IDisposable
    {
        /// <summary>
        /// Stays null until Initialize runs, and again after Dispose.
        /// </summary>
        internal static IPerkService PerkService;
        internal static IJourneyService JourneyService;

        [Zenject.Inject]
        private IPerkService _perkService;

        [Zenject.Inject]
        private IJourneyService _journeyService;

        public void Initialize()
        {
            PerkService = _perkService;
            JourneyService = _journeyService;
        }

        public void Dispose()
        {
            PerkService = null;
            JourneyService = null;
        }
    }
}
