/*
 * Owns the tribe's panic model, creating it in Initialize with the fear level from the fear
 * service as its source. Save stores the current value as a DTO. Load overwrites the live value
 * with the stored one, so it needs Initialize to have run first and the repository to hold an
 * entry, since FindOne is unwrapped without a check.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    public class TribePanicService : ITribePanicService, IInitializable, IPersistenceService
    {
        private readonly ITribePanicRepository _repository;

        private readonly ITribeFearService _tribeFearService;

        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;

        private TribePanic _panic;

        [Inject]
        public TribePanicService(ITribePanicRepository repository, ITribeFearService tribeFearService,
            Balancing balancing, Modifiers modifiers)
        {
            _repository = repository;
            _tribeFearService = tribeFearService;
            _balancing = balancing;
            _modifiers = modifiers;            
        }

        public ITribePanic Panic => _panic;

        public void Initialize()
        {
            // The lambda reads the fear service on every evaluation instead of capturing a fear
            // value once.
            _panic = new TribePanic(() => _tribeFearService.Fear.Fear, _balancing.Panic, _modifiers.Panic);
        }

        public void Save()
        {
            _repository.Save(_panic.ToDto());
        }

        public void Load()
        {
            // Only the number is restored. The charging value's timing and other internal state
            // keep whatever values they already had.
            _panic.Value.Value = _repository.FindOne().Value.Value;
        }
    }
}
