/*
 * Owns the live Tick and moves its round to and from the repository. Save stores a DTO of the
 * current tick, and Load re-initializes the tick from a stored DTO.
 */
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Time
{
    public class TickService: ITickService, IPersistenceService
    {
        private readonly ITickRepository _repository;
        public Tick Tick { get; } = new Tick(0);

        [Inject]
        public TickService(ITickRepository repository)
        {
            _repository = repository;
        }

        public void Save()
        {
            _repository.Save(Tick.ToDto());
        }

        public void Load()
        {
            _repository.FindOne().IfPresent(dto => Tick.Initialize(dto.Round));
        }
    }
}
