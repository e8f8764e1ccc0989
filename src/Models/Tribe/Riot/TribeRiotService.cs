/*
 * Owns the tribe's riot model, built in Initialize with discontent from the discontent service as
 * its source, and persists it through the repository. Save stores the current value. Load writes
 * the stored value into the live model, so Initialize must run before Load and the repository must
 * already hold an entry, because FindOne is unwrapped without a check.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    public class TribeRiotService : ITribeRiotService, IInitializable, IPersistenceService
    {
        private readonly ITribeRiotRepository _repository;

        private readonly ITribeDiscontentService _tribeDiscontentService;

        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;

        private TribeRiot _riot;

        [Inject]
        public TribeRiotService(ITribeRiotRepository repository, ITribeDiscontentService tribeDiscontentService,
            Balancing balancing, Modifiers modifiers)
        {
            _repository = repository;
            _tribeDiscontentService = tribeDiscontentService;
            _balancing = balancing;
            _modifiers = modifiers;            
        }

        public ITribeRiot Riot => _riot;

        public void Initialize()
        {
            // The lambda looks up discontent each time the charging value asks, so it always sees
            // the latest level.
            _riot = new TribeRiot(() => _tribeDiscontentService.Discontent.Discontent, _balancing.Riot, _modifiers.Riot);
        }

        public void Save()
        {
            _repository.Save(_riot.ToDto());
        }

        public void Load()
        {
            _riot.Value.Value = _repository.FindOne().Value.Value;
        }
    }
}
